-- EquipmentUtilizationReport on 2026/04/20: one machine of each process and one of none, the black one in both shifts; one row the next day
INSERT INTO fc_equipment_utilization (utilization_date, shift, eqp_no, eqp_name, totaltime, utilization) VALUES
('2026/04/20', '日班', 'EU-B01', 'EU01黑料射出机', 11.96, 99.66),
('2026/04/20', '夜班', 'EU-B01', 'EU01黑料射出机', 10.04, 83.66),
('2026/04/20', '日班', 'EU-W01', 'EU01白料射出机', 8.5, 70.83),
('2026/04/20', '日班', 'EU-M01', 'EU01 MTF量测机', 6, 50),
('2026/04/20', '日班', 'EU-A01', 'EU01自动组立机', 12, 100),
('2026/04/20', '日班', 'EU-C01', 'EU01镀镆机', 3.25, 27.08),
('2026/04/20', '日班', 'EU-X01', 'EU01清洗机', 1.5, 12.5),
('2026/04/21', '日班', 'EU-B01', 'EU01黑料射出机', 9, 75);
