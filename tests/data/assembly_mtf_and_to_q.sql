-- AssemblyMTFWIPReportMaster, AssemblyMTFFirstReportMaster, AssemblyMTFFirstDailyReportMaster,
-- AssemblyLensToQ_HourReportMaster, AssemblyLV_HourToQ_ReportMaster: products T6M88 / T6M99, all codes starting T6
INSERT INTO zz_partno_category (partno_category_sid, partno_category_no, partno_category_name) VALUES
('T6P1', 'T6M88', 'T6M88'), ('T6P2', 'T6M99', 'T6M99');
INSERT INTO zz_partno_category_pd_pag (partno_category_sid, customers) VALUES ('T6P1', 'T6CUST'), ('T6P2', 'T6CUST2');
INSERT INTO zz_partno_category_custpn (partno_category_sid, customers, gseo_partno, type) VALUES
('T6P1', 'T6CUST', 'T6GSEO-1', 'VCM'), ('T6P1', 'T6CUST', 'T6GSEO-2', 'VCM'), ('T6P2', 'T6CUST2', 'T6GSEO-3', 'VCM');
INSERT INTO zz_hr_emp_info (empno, deptname) VALUES ('T6E01', 'T6组装一课'), ('T6E02', 'T6组装二课');
INSERT INTO ad_department (dept_sid, department) VALUES ('T6D1', 'T6组装一课'), ('T6D2', 'T6组装二课');
INSERT INTO ad_user (account_no, dept_sid) VALUES ('T6E01', 'T6D1'), ('T6E02', 'T6D2');

-- MTF WIP: three lots waiting at MTF1 (120 + 80 + 200 = 400), one already running
INSERT INTO wp_lot (lot_sid, lot, wo, attribute_01, attribute_02, quantity, status, operation, fun_name, update_user, update_date) VALUES
('T6S1', 'T6ML001', 'T6WO01', 'T6M88', 'T6MC-A', 120, 'Wait', 'MTF1', 'Assembly-0012', 'T6E01', '2026-03-10 09:15:00'),
('T6S2', 'T6ML002', 'T6WO01', 'T6M88', 'T6MC-B', 80, 'Wait', 'MTF1', 'Assembly-0012', 'T6E02', '2026-03-10 21:30:00'),
('T6S3', 'T6ML003', 'T6WO02', 'T6M99', 'T6MC-A', 200, 'Wait', 'MTF1', 'Assembly-0012', 'T6E01', '2026-03-11 07:59:00'),
('T6S4', 'T6ML004', 'T6WO01', 'T6M88', 'T6MC-A', 999, 'Run', 'MTF1', 'Assembly-0012', 'T6E01', '2026-03-10 10:00:00'),
('T6S5', 'T6ML101', 'T6WO09', 'T6M88', 'T6MC-A', 100, 'Finish', 'MTF1', 'Assembly-0012', 'T6E01', '2026-03-12 09:00:00'),
('T6S6', 'T6ML102', 'T6WO09', 'T6M88', 'T6MC-A', 50, 'Finish', 'MTF1', 'Assembly-0012', 'T6E01', '2026-03-12 15:30:00'),
('T6S7', 'T6ML103', 'T6WO09', 'T6M99', 'T6MC-B', 80, 'Finish', 'MTF1', 'Assembly-0012', 'T6E01', '2026-03-11 22:00:00');
INSERT INTO wp_lot_hist (lot_sid, action_link_sid, action, application_name) VALUES
('T6S1', 'T6A1', 'EQP_LOAD_LOT', 'AssemblyCheckOut'), ('T6S2', 'T6A2', 'EQP_LOAD_LOT', 'AssemblyCheckOut'),
('T6S3', 'T6A3', 'EQP_LOAD_LOT', 'AssemblyCheckOut'), ('T6S4', 'T6A4', 'EQP_LOAD_LOT', 'AssemblyCheckOut');
INSERT INTO wp_eqp_trace (action_link_sid, action, eqp_no) VALUES
('T6A1', 'EQP_LOAD_LOT', 'T6EQP-01'), ('T6A2', 'EQP_LOAD_LOT', 'T6EQP-02'),
('T6A3', 'EQP_LOAD_LOT', 'T6EQP-01'), ('T6A4', 'EQP_LOAD_LOT', 'T6EQP-02');

-- MTF first checks of the 2026-03-12 working day (2026-03-11 20:00 .. 2026-03-12 20:00): 230 checked, 215 good; two outside it
INSERT INTO zz_assemly_first_qc (create_date, matchlabelno, product, eqp_no, quantity, goodqty, yield, qcresult, create_user) VALUES
('2026-03-12 09:00:00', 'T6ML101', 'T6M88', 'T6EQP-01', 100, 95, 0.95, 'OK', 'T6E01'),
('2026-03-12 15:30:00', 'T6ML102', 'T6M88', 'T6EQP-01', 50, 40, 0.8, 'NG', 'T6E01'),
('2026-03-11 22:00:00', 'T6ML103', 'T6M99', 'T6EQP-02', 80, 80, 1, 'OK', 'T6E02'),
('2026-03-12 21:00:00', 'T6ML104', 'T6M88', 'T6EQP-01', 70, 70, 1, 'OK', 'T6E01'),
('2026-03-11 19:00:00', 'T6ML105', 'T6M88', 'T6EQP-01', 60, 30, 0.5, 'NG', 'T6E01');

-- lens to Q on 2026-03-13: 08 h: 500 (A班, two lots of one QC no) + 100 (B班), 10 h: 750; 07 h and 12 h fall outside 08..11
INSERT INTO zz_lens_to_q_summary (create_date, shiftcode, product, customer, shift, qc_no, lot, lensqty) VALUES
('2026-03-13 08:10:00', 'T6A班', 'T6M88', 'T6CUST', 'D', 'T6Q1', 'T6L1', 300),
('2026-03-13 08:40:00', 'T6A班', 'T6M88', 'T6CUST', 'D', 'T6Q1', 'T6L2', 200),
('2026-03-13 08:50:00', 'T6B班', 'T6M88', 'T6CUST', 'D', 'T6Q2', 'T6L3', 100),
('2026-03-13 10:05:00', 'T6A班', 'T6M88', 'T6CUST', 'D', 'T6Q3', 'T6L4', 750),
('2026-03-13 07:30:00', 'T6A班', 'T6M88', 'T6CUST', 'D', 'T6Q4', 'T6L5', 999),
('2026-03-13 12:30:00', 'T6A班', 'T6M88', 'T6CUST', 'D', 'T6Q5', 'T6L6', 999);

-- L+V to Q on 2026-03-14: 08 h: 100 (two QC nos), 09 h: 25, 10 h: 15; 07:59 and 11:00 fall outside 08..11
INSERT INTO zz_vcm_to_q_summary (create_date, shiftcode, product, gseopn, customer, shift, qc_no, lot, lvtoqqty) VALUES
('2026-03-14 08:05:00', 'T6A班', 'T6M88', 'T6GSEO-1', 'T6CUST', 'D', 'T6V1', 'T6VL1', 40),
('2026-03-14 08:35:00', 'T6A班', 'T6M88', 'T6GSEO-1', 'T6CUST', 'D', 'T6V2', 'T6VL2', 60),
('2026-03-14 09:20:00', 'T6A班', 'T6M88', 'T6GSEO-2', 'T6CUST', 'D', 'T6V3', 'T6VL3', 25),
('2026-03-14 10:59:00', 'T6B班', 'T6M99', 'T6GSEO-3', 'T6CUST2', 'N', 'T6V4', 'T6VL4', 15),
('2026-03-14 07:59:00', 'T6A班', 'T6M88', 'T6GSEO-1', 'T6CUST', 'D', 'T6V5', 'T6VL5', 999),
('2026-03-14 11:00:00', 'T6A班', 'T6M88', 'T6GSEO-1', 'T6CUST', 'D', 'T6V6', 'T6VL6', 999);
