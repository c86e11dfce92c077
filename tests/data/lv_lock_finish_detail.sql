-- LVLockFinishDetail: two rows of the shift day 20260214, one of the next
INSERT INTO zz_lvlockfinish_summary (lot, create_user, create_date, shift, mtype, customer, qty, period_endtime, shiftgroup, sdate) VALUES
('LV9001', 'E9001', '2026-02-14 09:10:00', 'D', 'LV9A', 'CUSTL', 1000, '2026/02/14 10:00', 'LGRP1', '20260214'),
('LV9002', 'E9002', '2026-02-14 21:00:00', 'N', 'LV9B', 'CUSTL', 600, '2026/02/14 22:00', 'LGRP2', '20260214'),
('LV9003', 'E9001', '2026-02-15 09:00:00', 'D', 'LV9A', 'CUSTL', 999, '2026/02/15 10:00', 'LGRP1', '20260215');
