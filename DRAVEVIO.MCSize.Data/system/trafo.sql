-- trafo.accdb stand-in: transformer catalogue, IEEE 519 limits, supply harmonic spectra, ambient derating.
CREATE TABLE [2-winding] (TypeDesignation TEXT COLLATE NOCASE, ProductCode TEXT COLLATE NOCASE, VectorGroup TEXT COLLATE NOCASE,
  WindingNo INTEGER, TransformerSn REAL, TrafoFrequency INTEGER, TrafoMinSecVolt REAL, TrafoMaxSecVolt REAL, TrafoP0 REAL,
  TrafoPk REAL, TrafoZk REAL, [TrafoZk1-2] REAL, TrafoDerating REAL, TrafoPrimVoltClass REAL, TrafoIPrimMax REAL,
  InsulationType TEXT COLLATE NOCASE);
-- Sn kVA, P0 and Pk W, Zk %, primary voltage class V, primary current limit A
INSERT INTO [2-winding] VALUES
('TRD-100-24/0.4','TRD-100-24/0.4','Dyn11',2,100,50,380,415,440,2000,4,4,1.0,24000,3.5,'Dry type'),
('TRD-160-24/0.4','TRD-160-24/0.4','Dyn11',2,160,50,380,415,610,2700,4,4,1.0,24000,5.5,'Dry type'),
('TRD-250-24/0.4','TRD-250-24/0.4','Dyn11',2,250,50,380,415,820,3500,4,4,1.0,24000,8.7,'Dry type'),
('TRD-400-24/0.4','TRD-400-24/0.4','Dyn11',2,400,50,380,415,1150,4900,6,6,1.0,24000,13.9,'Dry type'),
('TRD-630-24/0.4','TRD-630-24/0.4','Dyn11',2,630,50,380,415,1500,7300,6,6,1.0,24000,21.8,'Dry type'),
('TRD-1000-24/0.4','TRD-1000-24/0.4','Dyn11',2,1000,50,380,415,2000,10000,6,6,1.0,24000,34.6,'Dry type'),
('TRD-1600-24/0.4','TRD-1600-24/0.4','Dyn11',2,1600,50,380,415,2800,14000,6,6,1.0,24000,55.4,'Dry type'),
('TRD-2500-24/0.4','TRD-2500-24/0.4','Dyn11',2,2500,50,380,415,4300,21000,6,6,1.0,24000,86.6,'Dry type'),
('TRO-100-24/0.4','TRO-100-24/0.4','Dyn11',2,100,50,380,415,145,1750,4,4,1.0,24000,3.5,'Oil immersed'),
('TRO-250-24/0.4','TRO-250-24/0.4','Dyn11',2,250,50,380,415,300,3250,4,4,1.0,24000,8.7,'Oil immersed'),
('TRO-630-24/0.4','TRO-630-24/0.4','Dyn11',2,630,50,380,415,600,6500,4,4,1.0,24000,21.8,'Oil immersed'),
('TRO-1000-24/0.4','TRO-1000-24/0.4','Dyn11',2,1000,50,380,415,770,10500,6,6,1.0,24000,34.6,'Oil immersed'),
('TRO-1600-24/0.4','TRO-1600-24/0.4','Dyn11',2,1600,50,380,415,1200,17000,6,6,1.0,24000,55.4,'Oil immersed'),
('TRO-2500-24/0.4','TRO-2500-24/0.4','Dyn11',2,2500,50,380,415,1750,26500,6,6,1.0,24000,86.6,'Oil immersed'),
('TRD-250-24/0.5','TRD-250-24/0.5','Dyn11',2,250,50,440,500,820,3500,4,4,1.0,24000,8.7,'Dry type'),
('TRD-630-24/0.5','TRD-630-24/0.5','Dyn11',2,630,50,440,500,1500,7300,6,6,1.0,24000,21.8,'Dry type'),
('TRD-1600-24/0.5','TRD-1600-24/0.5','Dyn11',2,1600,50,440,500,2800,14000,6,6,1.0,24000,55.4,'Dry type'),
('TRD-150-24/0.48','TRD-150-24/0.48','Dyn11',2,150,60,440,480,550,2500,4,4,1.0,24000,5.2,'Dry type'),
('TRD-300-24/0.48','TRD-300-24/0.48','Dyn11',2,300,60,440,480,950,4200,5,5,1.0,24000,10.4,'Dry type'),
('TRD-500-24/0.48','TRD-500-24/0.48','Dyn11',2,500,60,440,480,1300,6000,6,6,1.0,24000,17.3,'Dry type'),
('TRD-750-24/0.48','TRD-750-24/0.48','Dyn11',2,750,60,440,480,1700,8200,6,6,1.0,24000,26.0,'Dry type'),
('TRD-1000-24/0.48','TRD-1000-24/0.48','Dyn11',2,1000,60,440,480,2000,10000,6,6,1.0,24000,34.6,'Dry type'),
('TRD-1500-24/0.48','TRD-1500-24/0.48','Dyn11',2,1500,60,440,480,2700,13500,6,6,1.0,24000,52.0,'Dry type'),
('TRD-2500-24/0.48','TRD-2500-24/0.48','Dyn11',2,2500,60,440,480,4300,21000,6,6,1.0,24000,86.6,'Dry type'),
('TRO-300-24/0.48','TRO-300-24/0.48','Dyn11',2,300,60,440,480,350,3800,4,4,1.0,24000,10.4,'Oil immersed'),
('TRO-750-24/0.48','TRO-750-24/0.48','Dyn11',2,750,60,440,480,700,8000,5.75,5.75,1.0,24000,26.0,'Oil immersed'),
('TRO-1500-24/0.48','TRO-1500-24/0.48','Dyn11',2,1500,60,440,480,1150,15500,5.75,5.75,1.0,24000,52.0,'Oil immersed'),
('TRO-2500-24/0.48','TRO-2500-24/0.48','Dyn11',2,2500,60,440,480,1750,26500,5.75,5.75,1.0,24000,86.6,'Oil immersed'),
('TRD-100-24/0.23','TRD-100-24/0.23','Dyn11',2,100,50,200,240,440,2000,4,4,1.0,24000,3.5,'Dry type'),
('TRD-250-24/0.23','TRD-250-24/0.23','Dyn11',2,250,50,200,240,820,3500,4,4,1.0,24000,8.7,'Dry type'),
('TRD-150-24/0.24','TRD-150-24/0.24','Dyn11',2,150,60,200,240,550,2500,4,4,1.0,24000,5.2,'Dry type'),
('TRD-300-24/0.24','TRD-300-24/0.24','Dyn11',2,300,60,200,240,950,4200,5,5,1.0,24000,10.4,'Dry type');

CREATE TABLE [IEEE519] (Distortion TEXT COLLATE NOCASE, Pulsenumber INTEGER, HarmonNo REAL, [Ishortcircuit/Iload] REAL,
  Harmonics REAL, Total INTEGER);
-- IEEE 519 current limits per Isc/IL band (upper bound), raised by sqrt(q/6) for 12 pulses; voltage limits 3 % / 5 %
INSERT INTO [IEEE519]
WITH g(r, h11, h17, h23, h35, h50, tdd) AS (VALUES (20, 4, 2, 1.5, 0.6, 0.3, 5), (50, 7, 3.5, 2.5, 1, 0.5, 8),
  (100, 10, 4.5, 4, 1.5, 0.7, 12), (1000, 12, 5.5, 5, 2, 1, 15), (100000, 15, 7, 6, 2.5, 1.4, 20)),
 q(p, k) AS (VALUES (6, 1.0), (12, 1.41))
SELECT 'Current', p, 0, r, tdd, 1 FROM g, q UNION ALL SELECT 'Current', p, 11, r, h11, 0 FROM g, q
UNION ALL SELECT 'Current', p, 17, r, round(h17 * k, 2), 0 FROM g, q UNION ALL SELECT 'Current', p, 23, r, round(h23 * k, 2), 0 FROM g, q
UNION ALL SELECT 'Current', p, 35, r, round(h35 * k, 2), 0 FROM g, q UNION ALL SELECT 'Current', p, 100, r, round(h50 * k, 2), 0 FROM g, q
UNION ALL SELECT 'Voltage', p, 0, 0, 3, 0 FROM q UNION ALL SELECT 'Voltage', 0, 0, 0, 5, 1;

CREATE TABLE [Iharmonic] (fn INTEGER, Voltage INTEGER, n INTEGER, Iharmonic REAL);
-- line current spectrum of the regenerative supply in % of its rated current (scaled by its Icontmax), orders 2..50
INSERT INTO [Iharmonic]
WITH RECURSIVE h(n) AS (SELECT 2 UNION ALL SELECT n + 1 FROM h WHERE n < 50),
 f(fn) AS (VALUES (50), (60)), v(u) AS (VALUES (230), (400), (500), (690))
SELECT fn, u, n, CASE WHEN n % 6 IN (1, 5) THEN round(15.0 / n * (1 + (u - 400) / 2900.0), 2) ELSE 0.1 END
FROM f, v, h ORDER BY fn, u, n;

CREATE TABLE [Derating] (DeratingType TEXT COLLATE NOCASE, Item TEXT COLLATE NOCASE, Point INTEGER, Value REAL);
-- altitude in m, ambient temperature in deg C
INSERT INTO [Derating] VALUES ('Altitude','All',1000,1.0), ('Altitude','All',2000,0.96), ('Altitude','All',3000,0.92),
 ('Altitude','All',4000,0.88), ('Temperature','All',40,1.0), ('Temperature','All',45,0.95), ('Temperature','All',50,0.9),
 ('Temperature','All',55,0.85);

CREATE TABLE [General] (TableName TEXT COLLATE NOCASE, [Updating Date] DATETIME, [Responsible Person] TEXT COLLATE NOCASE);
INSERT INTO [General] VALUES ('2-winding','2024-05-06 00:00:00','Sizing data'), ('IEEE519','2024-05-06 00:00:00','Sizing data'),
 ('Iharmonic','2024-05-06 00:00:00','Sizing data'), ('Derating','2024-05-06 00:00:00','Sizing data');
