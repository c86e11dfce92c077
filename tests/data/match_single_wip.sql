-- MatchSingleWIP: single-lens match WIP of two machine types
INSERT INTO zz_matchsinglewip_summary (create_date, gkind, gtai_no, phan_no, mode_type, hole_num, hole_no, b_quantity, pcs_num) VALUES
('2026-03-17 09:10:00', '白料', 'MSW-A', 'P01', 'MT1', '8', 'H1', 2, 160),
('2026-03-17 21:20:00', '白料', 'MSW-B', 'P02', 'MT2', '4', 'H3', 1, 40);
INSERT INTO zz_mould (partno) VALUES ('MSW-A'), ('MSW-B');
