-- Tables of the park's database that ScreenManager reads and writes; column order follows its
-- positional inserts.
CREATE TABLE IF NOT EXISTS pms_screen (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PlanID INT NOT NULL,
  ClassName VARCHAR(64) NOT NULL,
  LedParam TEXT NOT NULL
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE IF NOT EXISTS pms_screen_row (
  PlanID INT NOT NULL,
  ScreenID INT NOT NULL,
  LedRowParam TEXT NOT NULL
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE IF NOT EXISTS pms_screen_device (
  PlanID INT NOT NULL,
  ScreenID INT NOT NULL,
  DeviceID VARCHAR(64) NOT NULL
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE IF NOT EXISTS pms_area (
  Id VARCHAR(64) NOT NULL,
  Name VARCHAR(64) NOT NULL,
  ParentId VARCHAR(64) NULL,
  RemainParkingPlace INT NOT NULL DEFAULT 0
) DEFAULT CHARSET = utf8mb4;

CREATE TABLE IF NOT EXISTS pms_device (
  Id VARCHAR(64) NOT NULL,
  Name VARCHAR(64) NOT NULL,
  EquipType VARCHAR(8) NOT NULL
) DEFAULT CHARSET = utf8mb4;
