-- MeasureLabelPrintReportMaster: labels printed 2026-04-08 .. 2026-04-09 in two workshops; one printed the day before, one the day after
INSERT INTO zz_partno_category (partno_category_sid, partno_category_no, partno_category_name) VALUES ('MLS1', 'MLP1', 'ML-1001-A'), ('MLS2', 'MLP2', 'ML-2002-B');
INSERT INTO zz_measure_label (measure_type, label_no, area_name, eqp_no, part_no, p_no, mold_type, create_user, shoot_date, create_date, remark) VALUES
('P1', 'MLB0001', 'ML成型一课 A栋', 'MLE01', 'ML-1001-A', 'MLPN01', 'M1', 'MLU01', '2026-04-07 20:00:00', '2026-04-08 08:10:00', '首件'),
('P2', 'MLB0002', 'ML成型一课 A栋', 'MLE02', 'ML-1001-A', 'MLPN02', 'M2', 'MLU01', '2026-04-08 07:00:00', '2026-04-08 09:30:00', NULL),
('Q1', 'MLB0003', 'ML成型二课 B栋', 'MLE11', 'ML-2002-B', 'MLPN03', 'M1', 'MLU02', '2026-04-09 10:00:00', '2026-04-09 14:00:00', NULL),
('P1', 'MLB0004', 'ML成型二课 B栋', 'MLE12', 'ML-2002-B', 'MLPN04', 'M3', 'MLU02', '2026-04-09 20:00:00', '2026-04-09 23:50:00', NULL),
('P1', 'MLB0005', 'ML成型一课 A栋', 'MLE01', 'ML-1001-A', 'MLPN05', 'M1', 'MLU01', '2026-04-07 08:00:00', '2026-04-07 23:59:00', NULL),
('P1', 'MLB0006', 'ML无车间', 'MLE99', 'ML-1001-A', 'MLPN06', 'M1', 'MLU01', '2026-04-09 08:00:00', '2026-04-10 00:10:00', NULL);
