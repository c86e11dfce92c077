-- BlackToQDataHistoryMaster: black parts cut and sent to Q for the day 2026-02-10 (20:00 the day before to 20:00), one row at 20:00 that ends it and one after it
INSERT INTO pf_partno_category (description) VALUES ('黑料剪片');
INSERT INTO zz_black_to_q_summary (blackname, balckmold, blackcave, version_spec, eqp_no, description, lot, quantity, department, create_date, cutuser, user_name) VALUES
('BKA1', 'MA', '1', 'BV1', 'EQ-B01', '黑料剪片', 'LOTB01', 500, '黑件课', '2026-02-10 09:00:00', 'C001', '张三'),
('BKA1', 'MA', '2', 'BV1', 'EQ-B01', '黑料剪片', 'LOTB02', 300, '黑件课', '2026-02-10 13:30:00', 'C001', '张三'),
('BKB2', 'MB', '1', 'BV2', 'EQ-B02', '黑料剪片', 'LOTB03', 200, '黑件课', '2026-02-09 22:00:00', 'C002', '李四'),
('BKB2', 'MB', '2', 'BV2', 'EQ-B02', '黑料剪片', 'LOTB05', 12, '黑件课', '2026-02-10 20:00:00', 'C002', '李四'),
('BKB2', 'MB', '2', 'BV2', 'EQ-B02', '黑料剪片', 'LOTB04', 999, '黑件课', '2026-02-10 21:00:00', 'C002', '李四');
