-- UserMot.accdb stand-in: user motors and their loadability curves. Column order is the import template order,
-- the import inserts by position.
CREATE TABLE [UserMotors] (Catno TEXT COLLATE NOCASE, TypeDesignation TEXT COLLATE NOCASE, Family TEXT COLLATE NOCASE,
  RtdConnection TEXT COLLATE NOCASE, RtdVolt REAL, Frequency INTEGER, RtdPower REAL, Poles INTEGER, RtdSpeed INTEGER, RtdIn REAL,
  RtdTn REAL, RtdEff REAL, RtdCos REAL, RtdTmax REAL, TempRiseClass TEXT COLLATE NOCASE, MaxSpeed REAL,
  CoolingClass TEXT COLLATE NOCASE, LoadabCurveName TEXT COLLATE NOCASE, Jrot REAL);
INSERT INTO [UserMotors] VALUES
 ('UM-0001','UM 132M-4','User AC','D',400,50,7.5,4,1455,14.9,49.2,90.4,0.81,3.0,'B',4500,'IC411','USR-IC411',0.035),
 ('UM-0002','UM 160L-4','User AC','D',400,50,15,4,1465,28.6,97.8,91.8,0.83,2.9,'B',4000,'IC411','USR-IC411',0.09);

CREATE TABLE [UserServoMotors] (Catno TEXT COLLATE NOCASE, TypeDesignation TEXT COLLATE NOCASE, Family TEXT COLLATE NOCASE,
  RtdVolt REAL, Frequency REAL, RtdPower REAL, Poles REAL, RtdSpeed REAL, RtdIn REAL, Mcs REAL, MN REAL, Mp0 REAL, Mp1 REAL,
  Mp2 REAL, np1 REAL, np2 REAL, np3 REAL, CoolingClass TEXT COLLATE NOCASE, TempRiseClass TEXT COLLATE NOCASE, Kt REAL, Ksw REAL,
  Jmotor REAL, Ke REAL, Luv REAL, Ruv REAL, EMF REAL);
INSERT INTO [UserServoMotors] VALUES
 ('US-0001','US 90-30','User servo',400,150,1.4,6,3000,2.7,5.0,4.5,15,15,7.5,2700,3230,3590,'IC410','F',1.65,1.0,0.0004,0.1,0.014,1.9,100),
 ('US-0002','US 120-20','User servo',400,133,3.1,8,2000,5.6,16,14.8,48,48,24,1690,2020,2240,'IC410','F',2.65,1.0,0.0028,0.16,0.008,0.6,160);

CREATE TABLE [LoadabCurves] (CurveName TEXT COLLATE NOCASE, Cooling TEXT COLLATE NOCASE, TempRiseClass TEXT COLLATE NOCASE,
  RelativeFreq REAL, DerValue REAL);
-- RelativeFreq is a fraction of 50 Hz, DerValue per unit of rated torque
INSERT INTO [LoadabCurves] VALUES ('USR-IC411','IC411','B',0,0.45), ('USR-IC411','IC411','B',0.2,0.65),
 ('USR-IC411','IC411','B',0.5,0.85), ('USR-IC411','IC411','B',1.0,1.0);
