-- Sample park: a parent area with two child areas, one BX-5E2 board and one BX-6E1XP board on this
-- machine, saved as plan 1.
DELETE FROM pms_area;
INSERT INTO pms_area VALUES ('1', '总区', NULL, 100), ('2', 'A区', '1', 30), ('3', 'B区', '1', 50);

DELETE FROM pms_screen WHERE PlanID = 1;
DELETE FROM pms_screen_row WHERE PlanID = 1;
INSERT INTO pms_screen VALUES (1, 1, 'Led5E2', '{"Name":"入口屏","COMIP":"127.0.0.1","ScreenNo":1}');
INSERT INTO pms_screen_row VALUES
  (1, 1, '{"ContentType":2,"Extend":"总区","ParkPlaceConfig":0,"Text":"总空位{0}","AreaY":0}'),
  (1, 1, '{"ContentType":2,"Extend":"总区","ParkPlaceConfig":1,"Text":"本层{0}","AreaY":16}'),
  (1, 1, '{"ContentType":100,"Text":"欢迎光临","AreaY":32,"Alignment":1}');
INSERT INTO pms_screen VALUES (2, 1, 'LedBX6E1XP', '{"Name":"分区屏","COMIP":"127.0.0.1","Port":5005}');
INSERT INTO pms_screen_row VALUES
  (1, 2, '{"ContentType":2,"Extend":"A区","ParkPlaceConfig":0,"Text":"A区{0}","AreaY":0}'),
  (1, 2, '{"ContentType":2,"Extend":"B区","ParkPlaceConfig":0,"Text":"B区{0}","AreaY":16}');
