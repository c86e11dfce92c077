-- MTFCheckOutByHour and MTFCheckOutDetail: five check-outs of shift day 2026-02-10 (2026-02-09 20:00 to 2026-02-10 20:00),
-- ok = 2500, 1200, 800 + 700 in hour 07, 300 at 19:59:59; one at 20:00 belongs to the next day
INSERT INTO zz_mtfcheckout_summary (create_date, sdate, lot, gtype_no, peid_xz, in_qty, oklot_qty, defectlot_qty, eqp_no, shift, deptname, create_user) VALUES
('2026-02-09 20:15:00', '20260210', 'LT0210-01', 'MTF-A', 'P01-X1', 2600, 2500, 100, 'MTF-E1', 'N', '甲班', 'E1001'),
('2026-02-09 23:40:00', '20260210', 'LT0210-02', 'MTF-A', 'P02-X1', 1300, 1200, 100, 'MTF-E2', 'N', '甲班', 'E1002'),
('2026-02-10 07:05:00', '20260210', 'LT0210-03', 'MTF-B', 'P03-X2', 900, 800, 100, 'MTF-E1', 'N', '甲班', 'E1001'),
('2026-02-10 07:50:00', '20260210', 'LT0210-04', 'MTF-B', 'P04-X2', 750, 700, 50, 'MTF-E2', 'N', '甲班', 'E1003'),
('2026-02-10 19:59:59', '20260210', 'LT0210-05', 'MTF-A', 'P05-X1', 320, 300, 20, 'MTF-E1', 'D', '乙班', 'E2001'),
('2026-02-10 20:00:00', '20260211', 'LT0211-01', 'MTF-A', 'P06-X1', 999, 999, 0, 'MTF-E1', 'N', '甲班', 'E1001');
