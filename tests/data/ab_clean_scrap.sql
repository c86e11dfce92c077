-- ABCleanSCRAP: AB plates scrapped on 2026-03-07 (two at the same second, summed), one on the next day
INSERT INTO zz_ab_clean_scrap_summary (create_date, shift, create_user, fh, mtype, lot, ptype, holes, reason) VALUES
('2026-03-07 10:15:00', 'D', 'U803', 'F71', 'AB7', 'S0307A', 'A', 2, '刮伤'),
('2026-03-07 10:15:00', 'D', 'U803', 'F71', 'AB7', 'S0307A', 'A', 3, '刮伤'),
('2026-03-07 22:05:00', 'N', 'U804', 'F72', 'AB7', 'S0307B', 'B', 1, '脏污'),
('2026-03-08 10:00:00', 'D', 'U803', 'F71', 'AB7', 'S0308A', 'A', 9, '刮伤');
-- 16 plates scrapped on 2026-03-09, one a minute: more than one page of 15
INSERT INTO zz_ab_clean_scrap_summary (create_date, shift, create_user, fh, mtype, lot, ptype, holes, reason)
SELECT timestamp '2026-03-09 00:00:00' + n * interval '1 minute', 'D', 'U805', 'F73', 'AB7', 'S0309-' || n, 'A', 1, '刮伤' FROM generate_series(1, 16) n;
