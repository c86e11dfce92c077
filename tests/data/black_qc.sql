-- BlackPartQCCheck, BlackQCReport: black part QC checks and cutting on 2026-02-10
INSERT INTO zz_blackpartqccheck_summary (create_date, black_pin, batch_no, pack_num, qc_num, qc_no) VALUES
('2026-02-10 09:00:00', 'BKQ-01', 2000, 4, 3, 'QC01'),
('2026-02-10 10:00:00', 'BKQ-02', 1000, 2, 1, 'QC02');
INSERT INTO zz_blackqcreport_summary (create_date, gtai_no, gtai_name, g_type, mode_type, liao_type, cycle_1, jdlv, shcut_hole_num, cut_pcs_num, test_lost, cut_person, real_loss, shift) VALUES
('2026-02-10 09:00:00', 'BQ-M01', '黑件成型1号', 'BKA1', 'MA', 'LH-A1', 30, 90, 8, 9000, 20, 2, 15, 'D'),
('2026-02-10 10:00:00', 'BQ-M02', '黑件成型2号', 'BKB2', 'MB', 'LH-B2', 40, 85, 4, 3000, 10, 1, 5, 'D');
-- BlackQCReport: 16 machines cutting on 2026-02-11, more than one page of 15
INSERT INTO zz_blackqcreport_summary (create_date, gtai_no, gtai_name, g_type, mode_type, liao_type, cycle_1, jdlv, shcut_hole_num, cut_pcs_num, test_lost, cut_person, real_loss, shift)
SELECT timestamp '2026-02-11 09:00:00', 'BQ-N' || lpad(n::text, 2, '0'), '黑件成型', 'BKA1', 'MA', 'LH-A1', 30, 90, 8, 1000, 10, 1, 5, 'D' FROM generate_series(1, 16) n;
