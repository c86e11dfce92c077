-- MatchLabelResumeReportMaster, match label MZ1000020260317001 (match code MC-77):
-- two first QCs (50/48 and 40/36); assembly lot AL-01 out 90, MTF in 88, out 85; lenses B-0001 (black, cut CUT09, coated CT01) and W-0001 (white, 120 of the label's 200)
INSERT INTO ad_user (account_no, user_name) VALUES ('E2001', '张三'), ('E2002', '李四'), ('E2003', '王五');
INSERT INTO zz_partno_category_firstin (partno_category_no, mix_fpy) VALUES ('MLR-P', 0.95);
INSERT INTO zz_assemly_first_qc (create_date, matchlabelno, eqp_no, create_user, quantity, goodqty, yield, qcresult, product) VALUES
('2026-03-17 09:00:00', 'MZ1000020260317001', 'AS01', 'E2001', 50, 48, 0.96, 'OK', 'MLR-P'),
('2026-03-17 11:00:00', 'MZ1000020260317001', 'AS02', 'E2002', 40, 36, 0.9, 'NG', 'MLR-P');
INSERT INTO wp_lot (lot_sid, lot, lot_type, status, attribute_02, attribute_03, attribute_04, attribute_14) VALUES
('S-M1', 'MZ1000020260317001', 'Match', 'Run', 'MC-77', NULL, NULL, NULL),
('S-A1', 'AL-01', 'Assembly', 'Finish', 'MC-77', NULL, NULL, NULL),
('S-B1', 'B-0001', 'Black', 'Run', NULL, NULL, NULL, NULL),
('S-W1', 'W-0001', 'White', 'Run', 'WCUT01', 'WM', '05', '2026-03-15 10:00:00');
INSERT INTO wp_lot_hist (lot_sid, lot, lot_2, action_link_sid, application_name, action, create_user, create_date, old_quantity, new_quantity) VALUES
('S-A1', 'AL-01', 'MZ1000020260317001', 'A1', 'AssemblyCheckOut', 'LOT_MOVE', 'E2003', '2026-03-17 12:00:00', 0, 90),
('S-A1', 'AL-01', NULL, 'A2', 'AssemblyMTFCheckOut', 'EQP_LOAD_LOT', 'E2001', '2026-03-17 13:00:00', 88, 88),
('S-M1', 'MZ1000020260317001', NULL, 'I0', 'AssemblyCheckIn', 'LOT_CHANGE_ATTRIBUTE', 'E2002', '2026-03-17 08:00:00', 200, 200),
('S-B1', 'B-0001', 'MZ1000020260317001', 'I1', 'AssemblyCheckIn', 'LOT_CHANGE_ATTRIBUTE', 'E2002', '2026-03-17 08:10:00', 100, 100),
('S-W1', 'W-0001', 'MZ1000020260317001', 'I2', 'AssemblyCheckIn', 'LOT_CHANGE_ATTRIBUTE', 'E2002', '2026-03-17 08:20:00', 120, 120),
('S-B1', 'B-0001', NULL, 'P1', 'PartCutData', 'EQP_LOAD_LOT', 'E2003', '2026-03-15 08:00:00', 100, 100),
('S-B1', 'B-0001', 'MZ1000020260317001', 'C1', 'CoatedInData', 'EQP_LOAD_LOT', 'E2003', '2026-03-16 10:00:00', 100, 100);
INSERT INTO wp_lot_eqp_trace (action_link_sid, lot_sid, eqp_no, action) VALUES
('A1', 'S-A1', 'AS09', 'LOT_MOVE'),
('A2', 'S-A1', 'MTF01', 'EQP_LOAD_LOT'),
('P1', 'S-B1', 'CUT09', 'EQP_LOAD_LOT'),
('C1', 'S-B1', 'CT01', 'EQP_LOAD_LOT');
INSERT INTO wp_lot_transfer (lot_sid, transfer_qunatity, transfer_description) VALUES ('S-A1', 85, NULL);
INSERT INTO wp_lot_hist_value (action_link_sid, lot, column_name, new_value) VALUES
('P1', 'B-0001', 'ATTRIBUTE_09', 'BM'), ('P1', 'B-0001', 'ATTRIBUTE_07', '03'), ('P1', 'B-0001', 'ATTRIBUTE_10', 'PN-B1');
