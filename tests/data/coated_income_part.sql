-- CoatedIncomePartHistoryMaster (and CoatedIncomePartAndPairOnStorageDataHistoryMaster): the shift day 2026-02-13 holds
-- two rows, quantity 700, AB count 7; one row the next day
INSERT INTO zz_in_come_part_summary (matchno, product, matchcode, dw, abcount, quantity, department, createuser, create_date, custspec, username) VALUES
('MN-301', 'CT-B1', 'MC301', '01', 4, 400, '镀膜一组', 'U301', '2026-02-13 10:00:00', 'CS-P1', '张三'),
('MN-302', 'CT-B2', 'MC302', '02', 3, 300, '镀膜二组', 'U302', '2026-02-12 23:00:00', 'CS-P2', '李四'),
('MN-303', 'CT-B1', 'MC303', '01', 9, 900, '镀膜一组', 'U301', '2026-02-14 10:00:00', 'CS-P1', '张三');
INSERT INTO zz_partno_category (partno_category_sid, partno_category_no, partno_category_name) VALUES ('CT1', 'CT-B1', '镀膜镜片B1'), ('CT2', 'CT-B2', '镀膜镜片B2');
