-- BlackPartOnStorageWIPMaster: black moulds MA (4 caves) of BKA1 and MB (2 caves) of BKB2, lots waiting at Black0016,
-- an older and the last QC of MA (caves 1, 3, 4 OK), the last QC of MB (caves 1, 2 OK)
INSERT INTO zz_mould (partno, mould_type, mould_num, type) VALUES ('BKA1', 'MA', 4, 'Black'), ('BKB2', 'MB', 2, 'Black');
INSERT INTO wp_lot (attribute_01, attribute_03, attribute_04, quantity, status, fun_name, next_fun_name) VALUES
('BKA1', 'MA', '1', 400, 'Run', 'Black0016', 'Black0015'),
('BKA1', 'MA', '2', 250, 'Hold', 'Black0016', 'Black0015'),
('BKB2', 'MB', '1', 100, 'Run', 'Black0016', 'Black0015');
INSERT INTO zz_black_qc (zz_black_qc_sid, product, mould_type, status, create_date) VALUES ('BQC000', 'BKA1', 'MA', 'Finish', '2026-02-01 10:00:00'),
('BQC001', 'BKA1', 'MA', 'Finish', '2026-02-10 10:00:00'), ('BQC002', 'BKB2', 'MB', 'Finish', '2026-02-10 11:00:00');
INSERT INTO zz_black_qc_result (zz_black_qc_sid, mould_no, result) VALUES ('BQC000', '2', 'OK'), ('BQC001', '1', 'OK'), ('BQC001', '2', 'NG'),
('BQC001', '3', 'OK'), ('BQC001', '4', 'OK'), ('BQC002', '1', 'OK'), ('BQC002', '2', 'OK');
