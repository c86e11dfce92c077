-- White part match storage (WhitePartMatchQueryPerHour, ...StorageByDay, ...StorageDetail) on 2026-03-17:
-- hour 08: 1200 + 300, hour 13: 2400, hour 21: 800 (night shift); one row on the next day
INSERT INTO zz_whitepmstorage_summary (create_date, shiftgroup, shift, matchinetype, matchcode, stockuser, cust_spec, lot2, moldtype, cavityno, qty) VALUES
('2026-03-17 08:15:00', 'WG1', 'D', 'WPM-A', 'MC01', 'E1001', 'CS-1', 'L2-001', 'MD1', 'C1', 1200),
('2026-03-17 08:40:00', 'WG1', 'D', 'WPM-B', 'MC02', 'E1002', 'CS-2', 'L2-002', 'MD2', 'C2', 300),
('2026-03-17 13:05:00', 'WG2', 'D', 'WPM-A', 'MC01', 'E1001', 'CS-1', 'L2-003', 'MD1', 'C3', 2400),
('2026-03-17 21:30:00', 'WG2', 'N', 'WPM-B', 'MC03', 'E1003', 'CS-3', 'L2-004', 'MD3', 'C1', 800),
('2026-03-18 09:00:00', 'WG1', 'D', 'WPM-A', 'MC01', 'E1001', 'CS-1', 'L2-005', 'MD1', 'C1', 999);
INSERT INTO zz_partno_category (partno_category_no) VALUES ('WPM-A'), ('WPM-B'), ('ALL');
INSERT INTO zz_whitepartmatch_summary (shift_dep) VALUES ('WG1'), ('WG2');
