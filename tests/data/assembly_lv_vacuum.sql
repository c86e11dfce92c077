-- Assembly LV and vacuum pages (Report_AssemblyLV/*, Report/LensToVacuumReportMaster, LVToVacuumReportMaster,
-- VacuumBarCodeReport): products LV7A/LV7B, query date 2026/03/17 (whole day = 2026-03-16 20:00 .. 2026-03-17 20:00)
INSERT INTO zz_partno_category (partno_category_sid, partno_category_no, partno_category_name) VALUES
('LV7-S1', 'LV7A', 'LV7 A'), ('LV7-S2', 'LV7B', 'LV7 B');
INSERT INTO zz_partno_category_pd_pag (partno_category_sid, customers) VALUES ('LV7-S1', 'CUS7A'), ('LV7-S2', 'CUS7B');
INSERT INTO zz_partno_category_custpn (partno_category_sid, customers, type, gseo_partno) VALUES
('LV7-S1', 'CUS7A', 'VCM', 'GP7A1'), ('LV7-S2', 'CUS7B', 'VCM', 'GP7B1');

-- move station: one OK row and one not checked (no counts), two NG rows in the day, one NG row after it;
-- on 2026-03-18 an NG row not counted and a counted row without an NG barcode, on 2026-03-19 only one NG row not counted
INSERT INTO zz_as_move_station_summary (lvbarcode, username, create_date, qty, product, shift, department, ngbarcode, titleqty, charcterqty, supeiqty, appearqty) VALUES
('LV7-001', 'U701', '2026-03-16 21:00', 100, 'LV7A', 'N', 'D7A', NULL, 0, 0, 0, 0),
('LV7-002', 'U702', '2026-03-17 09:00', 200, 'LV7A', 'D', 'D7B', 'NG7-002', 3, 2, 1, 4),
('LV7-003', 'U701', '2026-03-17 10:00', 150, 'LV7B', 'D', 'D7A', 'NG7-003', 1, 1, 1, 1),
('LV7-005', 'U702', '2026-03-17 11:00', 120, 'LV7B', 'D', 'D7B', NULL, NULL, NULL, NULL, NULL),
('LV7-004', 'U703', '2026-03-17 21:00', 999, 'LV7B', 'N', 'D7A', 'NG7-004', 5, 5, 5, 5),
('LV7-006', 'U701', '2026-03-18 09:00', 80, 'LV7A', 'D', 'D7A', 'NG7-006', NULL, NULL, NULL, NULL),
('LV7-007', 'U702', '2026-03-18 10:00', 60, 'LV7B', 'D', 'D7B', NULL, 2, 0, 0, 0),
('LV7-008', 'U701', '2026-03-19 09:00', 70, 'LV7A', 'D', 'D7A', 'NG7-008', NULL, NULL, NULL, NULL);

-- to Q: FQC7-01 holds two lots, FQC7-02 one lot sent twice in the night, FQC7-03 after the day
INSERT INTO zz_vcm_to_q_summary (qc_no, lot, wo, product, gseopn, customer, shiftcode, lvtoqqty, create_date) VALUES
('FQC7-01', 'LOT7-01', 'WO7-1', 'LV7A', 'GP7A1', 'CUS7A', 'A7', 100, '2026-03-17 09:00'),
('FQC7-01', 'LOT7-02', 'WO7-1', 'LV7A', 'GP7A1', 'CUS7A', 'A7', 120, '2026-03-17 09:00'),
('FQC7-02', 'LOT7-03', 'WO7-2', 'LV7B', 'GP7B1', 'CUS7B', 'B7', 80, '2026-03-16 22:00'),
('FQC7-02', 'LOT7-03', 'WO7-2', 'LV7B', 'GP7B1', 'CUS7B', 'B7', 80, '2026-03-16 22:00'),
('FQC7-03', 'LOT7-04', 'WO7-3', 'LV7A', 'GP7A1', 'CUS7A', 'A7', 999, '2026-03-17 20:30');

-- lens / LV to vacuum: inner boxes in the day and night shifts, one box at 20:00 (after the day)
INSERT INTO zz_lens_to_vacuum_summary (product, customer, innerbox, box_qty, create_date) VALUES
('LV7A', 'CUS7A', 'IB7-01', 50, '2026-03-17 09:00'),
('LV7A', 'CUS7A', 'IB7-02', 60, '2026-03-17 10:00'),
('LV7A', 'CUS7A', 'IB7-03', 40, '2026-03-16 23:00'),
('LV7B', 'CUS7B', 'IB7-04', 30, '2026-03-17 11:00'),
('LV7A', 'CUS7A', 'IB7-05', 999, '2026-03-17 20:00');
INSERT INTO zz_vcm_to_vacuum_summary (product, customer, innerbox, box_qty, create_date) VALUES
('LV7A', 'CUS7A', 'VB7-01', 25, '2026-03-17 08:00'),
('LV7A', 'CUS7A', 'VB7-01', 25, '2026-03-17 08:30'),
('LV7B', 'CUS7B', 'VB7-02', 35, '2026-03-17 02:00'),
('LV7B', 'CUS7B', 'VB7-03', 15, '2026-03-16 20:00'),
('LV7B', 'CUS7B', 'VB7-04', 999, '2026-03-16 19:59');

-- vacuum bar codes (the page's query cannot run here: see the issue note)
INSERT INTO zz_vacuumbarcodereport_summary (create_date, match_no, pkgplate_barcode, gkind, gseo_pin, cust, shift_dep, quantity, fqc_no, test_num, test_resault) VALUES
('2026-03-17 09:00', 'BAG7-01', 'PB7-01', 'LV7A', 'GP7V1', 'CUS7A', 'A7', 500, 'FQC7-01', 5, 'OK'),
('2026-03-17 21:00', 'BAG7-02', 'PB7-02', 'LV7B', 'GP7V2', 'CUS7B', 'B7', 300, 'FQC7-02', 3, 'OK');
