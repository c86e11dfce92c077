-- ABClearInOut, ABClearInOutByMType: AB plate cleaning in/out around the shift days 2026-03-02 and 2026-03-03
-- (night shift 20:00-08:00 counted to the next day); the first and the last row fall outside 20:00 of 03-01 .. 20:00 of 03-03
INSERT INTO zz_ab_clean_summary (create_date, partno_type, att02, holes, inlot1, inlot, outlot1, outlot) VALUES
('2026-03-01 19:00', 'P', 'AB7-F71#A', 12, 9, 99, 9, 99),
('2026-03-01 21:00', 'P', 'AB7-F71#A', 12, 1, 10, 1, 8),
('2026-03-02 03:00', 'P', 'AB7-F71#A', 12, 2, 20, 2, 18),
('2026-03-02 09:00', 'P', 'AB7-F72#B', 12, 3, 30, 3, 27),
('2026-03-02 22:00', 'P', 'AB7-F71#A', 12, 4, 40, 4, 36),
('2026-03-03 10:00', 'P', 'AB7-F72#B', 12, 5, 50, 5, 45),
('2026-03-03 20:00', 'P', 'AB7-F71#A', 12, 9, 99, 9, 99);
INSERT INTO zz_partno_category_pinfo (partno_category_no, batch) VALUES ('AB7', 'F72'), ('AB7', 'F71');
