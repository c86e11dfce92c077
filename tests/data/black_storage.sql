-- BlackPartOnStorageMaster, BlackStorageE04G05: black parts put into storage E04/G05 on 2026-02-10 (one row the next day);
-- the black part numbers BKA1, BKB2 of part type BLACK (also the part list of BlackPartOnStorageWIPMaster and BlackToQDataHistoryMaster)
INSERT INTO ad_parameter (parameter_no, parameter_value) VALUES ('BLACK_PART_TYPE', 'BLACK');
INSERT INTO pf_partno_type (partno_type_sid, partno_type_no) VALUES ('GTI11062410501207136', 'BLACK');
INSERT INTO pf_partno (partno, part_name, partno_type_sid, version_spec) VALUES
('BKA1', '黑料A1', 'GTI11062410501207136', 'BV1'),
('BKB2', '黑料B2', 'GTI11062410501207136', 'BV2');
INSERT INTO zz_blackstoragee04g05_summary (create_date, hour_value, black_pm, shift, deptname, blacke_no, black_type, black_lh, mtype, old_operation, qty) VALUES
('2026-02-10 08:10:00', '08', 'BKA1', 'D', '黑件一组', 'BL001', '下座', 'LH-A1', 'M1-01', 'WH01E04', 100),
('2026-02-10 08:40:00', '08', 'BKA1', 'D', '黑件一组', 'BL002', '下座', 'LH-A1', 'M1-01', 'WH01E04', 150),
('2026-02-10 09:20:00', '09', 'BKB2', 'D', '黑件二组', 'BL003', '上座', 'LH-B2', 'M2-03', 'WH01G05', 200),
('2026-02-10 11:05:00', '11', 'BKA1', 'D', '黑件一组', 'BL004', '下座', 'LH-A1', 'M1-02', 'WH01E04', 120),
('2026-02-10 14:30:00', '14', 'BKB2', 'D', '黑件二组', 'BL005', '上座', 'LH-B2', 'M2-03', 'WH01G05', 300),
-- lot BL005 again in the same hour: BlackStorageE04G05 shows it as a row of its own time
('2026-02-10 14:45:00', '14', 'BKB2', 'D', '黑件二组', 'BL005', '上座', 'LH-B2', 'M2-03', 'WH01G05', 50),
('2026-02-11 09:00:00', '09', 'BKA1', 'D', '黑件一组', 'BL006', '下座', 'LH-A1', 'M1-01', 'WH01E04', 999);
