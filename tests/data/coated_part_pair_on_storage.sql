-- CoatedPartPairOnStorageDataHistoryMaster: the shift day 2026-02-12 (2026-02-11 20:00 to 2026-02-12 20:00) holds three rows,
-- quantity 600, AB count 6; the day shift two of them (500, 5); one row after 20:00
INSERT INTO zz_coated_onstorage_summary (custspec, matchno, product, matchcode, dw, abcount, quantity, department, create_date, username) VALUES
('CS-P1', 'MN-201', 'CT-B1', 'MC201', '01', 2, 200, '镀膜一组', '2026-02-12 09:00:00', '张三'),
('CS-P1', 'MN-202', 'CT-B1', 'MC202', '02', 3, 300, '镀膜一组', '2026-02-12 15:30:00', '张三'),
('CS-P2', 'MN-203', 'CT-B2', 'MC203', '01', 1, 100, '镀膜二组', '2026-02-11 22:00:00', '李四'),
('CS-P1', 'MN-204', 'CT-B1', 'MC204', '01', 9, 900, '镀膜一组', '2026-02-12 21:00:00', '张三');
