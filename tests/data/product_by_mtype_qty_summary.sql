-- ProductByMTypeQtySummary: 2026/03/10 .. 2026/03/11 give (03/10, PM81, 150, 130, 20), (03/10, PM82, 200, 180, 20),
-- (03/11, PM81, 0, 70, 5); a row without machine type and a row on 03/12 are left out
INSERT INTO zz_productbymtypeqty_summary (create_day, mtype, inqty, outqty, wqty) VALUES
('2026/03/10', 'PM81', 100, 90, 10),
('2026/03/10', 'PM81', 50, 40, 10),
('2026/03/10', 'PM82', 200, 180, 20),
('2026/03/11', 'PM81', NULL, 70, 5),
('2026/03/11', NULL, 999, 999, 999),
('2026/03/12', 'PM82', 999, 999, 999);
