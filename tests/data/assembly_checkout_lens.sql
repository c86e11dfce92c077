-- AssemblyCheckOutLensByDay/ByHour/Detail: four check-outs of shift day 2026-02-12 (2026-02-11 20:00 to 2026-02-12 20:00),
-- new_quantity = 3400 in hour 21, 1800 + 200 in hour 02, 900 in hour 10; one at 20:00 belongs to the next day
INSERT INTO zz_ascheckoutlens_summary (create_date, create_user, shift, deptname, deptno, lot, lot_2, gtype_no, pd_xz, eqp_no, eqp_name, yield, quantity, new_quantity, period_endtime) VALUES
('2026-02-11 21:10:00', 'A3001', 'N', '丙班', 'AS01', 'AL0212-01', 'AL0212-01-1', 'AS-A', 'PA1-X1', 'AS-E1', '组立一号机', 0.98, 3470, 3400, '2026/02/11 22:00'),
('2026-02-12 02:30:00', 'A3002', 'N', NULL, 'AS01', 'AL0212-02', 'AL0212-02-1', 'AS-B', NULL, 'AS-E2', '组立二号机', 0.95, 1895, 1800, '2026/02/12 03:00'),
('2026-02-12 02:45:00', 'A3001', 'N', '丙班', 'AS01', 'AL0212-03', 'AL0212-03-1', 'AS-A', 'PA3-X1', 'AS-E1', '组立一号机', 1, 200, 200, '2026/02/12 03:00'),
('2026-02-12 10:00:00', 'A4001', 'D', '丁班', 'AS02', 'AL0212-04', 'AL0212-04-1', 'AS-B', 'PA4-X2', 'AS-E2', '组立二号机', 0.9, 1000, 900, '2026/02/12 11:00'),
('2026-02-12 20:00:00', 'A4001', 'N', '丙班', 'AS01', 'AL0213-01', 'AL0213-01-1', 'AS-A', 'PA5-X1', 'AS-E1', '组立一号机', 1, 5000, 5000, '2026/02/12 21:00');
