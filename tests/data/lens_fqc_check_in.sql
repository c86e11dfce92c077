-- LensFQCCheckInByDayMaster, day 2026-04-15 (2026-04-14 20:00 .. 2026-04-15 20:00): day shift LFQ01 150 (two lots) + LFQ02 200,
-- night shift LFQ03 300 + LFQ04 400; LFQ05 after 20:00, LFQ06 another operation, LFQ07 without lens-to-Q rows
INSERT INTO zz_partno_category (partno_category_sid, partno_category_no, partno_category_name) VALUES ('LFS1', 'LFM1', 'LFM1'), ('LFS2', 'LFM2', 'LFM2');
INSERT INTO zz_wp_qc (qc_no, create_date, operation) VALUES
('LFQ01', '2026-04-15 09:00:00', '單鏡頭FQC'),
('LFQ02', '2026-04-15 15:00:00', '單鏡頭FQC'),
('LFQ03', '2026-04-14 22:00:00', '單鏡頭FQC'),
('LFQ04', '2026-04-15 03:00:00', '單鏡頭FQC'),
('LFQ05', '2026-04-15 21:00:00', '單鏡頭FQC'),
('LFQ06', '2026-04-15 10:00:00', '組裝FQC'),
('LFQ07', '2026-04-15 11:00:00', '單鏡頭FQC');
INSERT INTO zz_lens_to_q_summary (create_date, product, customer, qc_no, lensqty) VALUES
('2026-04-15 08:30:00', 'LFM1', 'LFCUST-A', 'LFQ01', 100),
('2026-04-15 08:40:00', 'LFM1', 'LFCUST-A', 'LFQ01', 50),
('2026-04-15 14:00:00', 'LFM2', 'LFCUST-A', 'LFQ02', 200),
('2026-04-14 21:00:00', 'LFM1', 'LFCUST-A', 'LFQ03', 300),
('2026-04-15 02:00:00', 'LFM1', 'LFCUST-B', 'LFQ04', 400),
('2026-04-15 20:30:00', 'LFM1', 'LFCUST-A', 'LFQ05', 9000),
('2026-04-15 09:30:00', 'LFM1', 'LFCUST-A', 'LFQ06', 8000);
