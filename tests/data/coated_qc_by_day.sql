-- CoatedQCByDay: on 2026-02-10 two rows of one QC record (qty in 150, out 147) and one night row (80, 60); one row the next day
INSERT INTO zz_coatedqcbyday_summary (create_date, qc_no, shift, create_user, matchlabelno, partno_category_no, pdxz, cust_spec, deptname, result, qtyin, qtyout) VALUES
('2026-02-10 09:15:00', 'QC101', 'D', 'Q1001', 'ML-C001', 'CT-A1', 'PD-01', 'CS-X', '镀膜一组', 'OK', 100, 98),
('2026-02-10 09:15:00', 'QC101', 'D', 'Q1001', 'ML-C001', 'CT-A1', 'PD-01', 'CS-X', '镀膜一组', 'OK', 50, 49),
('2026-02-10 21:40:00', 'QC102', 'N', 'Q1002', 'ML-C002', 'CT-A2', 'PD-02', 'CS-Y', '镀膜二组', 'NG', 80, 60),
('2026-02-11 10:00:00', 'QC103', 'D', 'Q1001', 'ML-C003', 'CT-A1', 'PD-01', 'CS-X', '镀膜一组', 'OK', 999, 999);
INSERT INTO zz_partno_category_pinfo (partno_category_no) VALUES ('CT-A1'), ('CT-A2'), ('ALL');
