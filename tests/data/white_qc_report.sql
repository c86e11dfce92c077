-- WhiteQCReport, window 2026-03-16 20:00 .. 2026-03-17 20:00:
-- WQ01 day shift: 3600/36 s * 8 holes * 11.7 * 100% = 9360 pieces due, cut 4000 + 2975; WQ02 night shift, cycle 0; one row after the window
INSERT INTO zz_whiteqcreport_summary (create_date, gtai_no, gtai_name, g_type, xue_no, mode_type, liao_type, cycle_1, jdlv, shcut_hole_num, cut_pcs_num, test_lose, single_lose, cut_person, real_loss, shift, new_type) VALUES
('2026-03-17 09:00:00', 'WQ01', 'W射出1号', 'WQA', 'F100', 'M1', '白料', 36, 100, 8, 4000, 10, 20, 2, 50, 'D', '新'),
('2026-03-17 10:00:00', 'WQ01', 'W射出1号', 'WQA', 'F100', 'M1', '白料', 36, 100, 8, 2975, 10, 20, 3, 50, 'D', '新'),
('2026-03-16 22:00:00', 'WQ02', 'W射出2号', 'WQB', 'F200', 'M2', '白料', 0, 90, 4, 500, 5, 5, 1, 10, 'N', '旧'),
('2026-03-17 21:00:00', 'WQ02', 'W射出2号', 'WQB', 'F200', 'M2', '白料', 0, 90, 4, 999, 5, 5, 1, 10, 'N', '旧');
