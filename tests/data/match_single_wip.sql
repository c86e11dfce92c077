-- MatchSingleWIP: single-lens match WIP of two machine types
INSERT INTO zz_matchsinglewip_summary (create_date, gkind, gtai_no, phan_no, mode_type, hole_num, hole_no, b_quantity, pcs_num) VALUES
('2026-03-17 09:10:00', '白料', 'MSW-A', 'P01', 'MT1', '8', 'H1', 2, 160),
('2026-03-17 21:20:00', '白料', 'MSW-B', 'P02', 'MT2', '4', 'H3', 1, 40);
INSERT INTO zz_mould (partno) VALUES ('MSW-A'), ('MSW-B');
-- MSW-C: eleven rows, more than a page of 10; one without quantities
INSERT INTO zz_matchsinglewip_summary (create_date, gkind, gtai_no, phan_no, mode_type, hole_num, hole_no, b_quantity, pcs_num)
SELECT timestamp '2026-03-18 09:00:00' + n * interval '1 minute', '白料', 'MSW-C', 'P03', 'MT3', '4', 'H' || n, 1, 10 FROM generate_series(1, 10) n;
INSERT INTO zz_matchsinglewip_summary (create_date, gkind, gtai_no, phan_no, mode_type, hole_num, hole_no, b_quantity, pcs_num) VALUES
('2026-03-18 10:00:00', '白料', 'MSW-C', 'P03', 'MT3', '4', 'H11', NULL, NULL);
INSERT INTO zz_mould (partno) VALUES ('MSW-C');
