-- Report_Coated/CoatedBeforeCheckDetailByDay and CoatedBeforeCheckDetailMaster: before-coating checks on 2026-02-15
-- (part type holds the category name, as the pages compare it), one 'After' row and one the next day
INSERT INTO zz_coated_record (type, create_date, create_user, part_type, pair, lens_no, shoot_time, quantity, reason) VALUES
('Before', '2026-02-15 09:00:00', 'C501', '镀膜镜片B1', 'A1B2C3', '1', '12', 5, 'flare'),
('Before', '2026-02-15 09:00:00', 'C501', '镀膜镜片B1', 'A1B2C3', '1', '12', 3, '白点'),
('Before', '2026-02-15 14:30:00', 'C502', '镀膜镜片B2', 'A1B2C3D4', '2', '15', 4, '气泡'),
('After', '2026-02-15 10:00:00', 'C501', '镀膜镜片B1', 'A1B2C3', '1', '12', 8, 'flare'),
('Before', '2026-02-16 09:00:00', 'C501', '镀膜镜片B1', 'A1B2C3', '1', '12', 9, 'flare');
INSERT INTO ad_user (account_no, dept_sid) VALUES ('C501', 'D51'), ('C502', 'D52');
INSERT INTO ad_department (dept_sid, department) VALUES ('D51', '镀前一组'), ('D52', '镀前二组');
