-- 00518546.accdb stand-in: drive catalogue (drives, regenerative supplies, inverters, Flex drives), loadability and
-- derating curves, motor loss and thermal constants, braking choppers and resistors.
-- Catalogue rows are written once for a 400 V supply and repeated for every supply voltage of the 400 V class
-- (power scales with the voltage). Units: V, A, kW, Hz; losses in V, ohm, J; thermal resistances K/W, time constants s.
CREATE TEMP TABLE v (u REAL);
INSERT INTO v VALUES (380), (400), (415), (440), (460), (480), (500);

-- drives and inverters: code, kind (D = [2Q-drives], I = [Inverters]), cooling, frame, Pn at 400 V, rated current at
-- 4 kHz, IGBT module rating, parallel modules, heat sink Rth, heat sink time constant, AC choke uH (0: none; the
-- nominal choke is the 4 % one of the rated current), DC link uF (the table holds mF),
-- minimum braking resistance, chopper Rth
CREATE TEMP TABLE d (td TEXT, kind TEXT, cool TEXT, frame TEXT, pn REAL, i REAL, ir REAL, n REAL, rth REAL, t5 REAL,
  lac INTEGER, cap REAL, rmin REAL, rthc REAL);
INSERT INTO d VALUES
('ACSM1-04A-A004','D','A','A',1.5,4,10,1,1.175,150,7360,80,120,1.5),
('ACSM1-04A-A004N','D','A','A',1.5,4,10,1,1.175,150,0,80,120,1.5),
('ACSM1-04A-A004-DC','I','A','A',1.5,4,10,1,1.175,150,0,80,120,1.5),
('ACSM1-04A-A007','D','A','A',3,7,15,1,0.64,150,4200,140,75,1.2),
('ACSM1-04A-A007N','D','A','A',3,7,15,1,0.64,150,0,140,75,1.2),
('ACSM1-04C-A007','D','C','A',3,7,15,1,0.384,150,4200,140,75,1.2),
('ACSM1-04A-A007-DC','I','A','A',3,7,15,1,0.64,150,0,140,75,1.2),
('ACSM1-04A-A012','D','A','A',5.5,12,25,1,0.366,180,2450,240,45,1.0),
('ACSM1-04A-A012N','D','A','A',5.5,12,25,1,0.366,180,0,240,45,1.0),
('ACSM1-04C-A012','D','C','A',5.5,12,25,1,0.2196,180,2450,240,45,1.0),
('ACSM1-04A-A012-DC','I','A','A',5.5,12,25,1,0.366,180,0,240,45,1.0),
('ACSM1-04C-A012-DC','I','C','A',5.5,12,25,1,0.2196,180,0,240,45,1.0),
('ACSM1-04A-B024','D','A','B',11,24,50,1,0.183,240,1230,470,24,0.6),
('ACSM1-04C-B024','D','C','B',11,24,50,1,0.1098,240,1230,470,24,0.6),
('ACSM1-04A-B024-DC','I','A','B',11,24,50,1,0.183,240,0,470,24,0.6),
('ACSM1-04C-B024-DC','I','C','B',11,24,50,1,0.1098,240,0,470,24,0.6),
('ACSM1-04A-C045','D','A','C',22,45,100,1,0.097,300,650,940,12,0.35),
('ACSM1-04C-C045','D','C','C',22,45,100,1,0.0582,300,650,940,12,0.35),
('ACSM1-04A-C045-DC','I','A','C',22,45,100,1,0.097,300,0,940,12,0.35),
('ACSM1-04A-D090','D','A','D',45,90,150,1,0.046,420,330,1880,6.5,0.2),
('ACSM1-04A-D090-DC','I','A','D',45,90,150,1,0.046,420,0,1880,6.5,0.2),
('ACSM1-04A-E170','D','A','E',90,170,300,1,0.024,540,170,3300,3.5,0.12),
('ACSM1-04A-E170-DC','I','A','E',90,170,300,1,0.024,540,0,3300,3.5,0.12),
('ACSM1-04A-G300','D','A','G1',160,300,300,2,0.023,600,100,6600,2.0,0.08);

CREATE TABLE [2Q-drives] (TypeDesignation TEXT COLLATE NOCASE, InuFamily TEXT COLLATE NOCASE, FrameType TEXT COLLATE NOCASE,
  DefaultIP TEXT COLLATE NOCASE, Voltage REAL, Fsw REAL, KAlt REAL, Sn REAL, Pn REAL, Inn REAL, Ipeak REAL, PMax REAL,
  Icont_max REAL, Icont_max8 REAL, Icont_max16 REAL, N REAL, Vceo REAL, Rceo REAL, Vfo REAL, Rfo REAL, Esw REAL, Edsw REAL,
  Vrated REAL, Irated REAL, PLLmax REAL, PLnoload REAL, Rth3 REAL, Rth4 REAL, Rth5 REAL, tau3 REAL, tau4 REAL, tau5 REAL,
  Tmax REAL, Capacitance REAL, Lac INTEGER, Lacnom REAL, Ldc INTEGER, Uor REAL, rR REAL, Udcbraking REAL, Rmin REAL,
  Kbrchopper REAL, Vbcce REAL, fbcsw REAL, rbcre REAL, Rthchopper REAL, ImaxfswminThsmin REAL, ImaxfswminThsmiddle REAL,
  ImaxfswminThsmax REAL, ImaxfswmidThsmin REAL, ImaxfswmidThsmiddle REAL, ImaxfswmidThsmax REAL, ImaxfswmaxThsmin REAL,
  ImaxfswmaxThsmiddle REAL, ImaxfswmaxThsmax REAL, Thsmin REAL, Thsmid REAL, Thsmax REAL, Imax0hsmin REAL,
  Imax0hsmidle REAL, Imax0hsmax REAL, ACChoke TEXT COLLATE NOCASE, DCChoke TEXT COLLATE NOCASE,
  BrakingResistor TEXT COLLATE NOCASE, EMCFilter TEXT COLLATE NOCASE);
CREATE TABLE [Inverters] AS SELECT * FROM [2Q-drives] WHERE 0;
-- thermal current limits: 2.0 / 1.8 / 1.2 x the continuous current of the switching frequency (4, 8, 16 kHz) at the
-- low / middle / high heat sink temperature, 1.9 / 1.7 / 1.1 x the 8 kHz current at zero output frequency
INSERT INTO [2Q-drives] SELECT td, CASE kind WHEN 'D' THEN '2Q' ELSE '4Q' END, frame, 'IP20', u, 4000, 0.0001,
  round(1.732 * u * i / 1000, 1), round(pn * u / 400, 2), i, 2 * i, round(2 * pn * u / 400, 1), i, 0.85 * i, 0.6 * i, n,
  0.8, round(0.9 / ir, 5), 0.8, round(0.8 / ir, 5), 0.00016 * ir, 0.000064 * ir, 600, ir, 0.02, 15 + 0.5 * i,
  round(0.15 * rth, 5), round(0.25 * rth, 5), round(0.6 * rth, 5), 2, 20, t5, 125, cap / 1000, lac, round(0.04 * u / (1.732 * 314.16 * i) * 1e6), 0,
  CASE kind WHEN 'D' THEN 0.85 ELSE 0 END, CASE kind WHEN 'D' THEN round(0.5 / (ir * n), 5) ELSE 0 END, 720, rmin,
  1.4e-6, 1.2, 1000, round(0.9 / ir, 5), rthc, 2 * i, 1.8 * i, 1.2 * i, 1.7 * i, 1.53 * i, 1.02 * i, 1.2 * i, 1.08 * i,
  0.72 * i, CASE cool WHEN 'C' THEN 65 ELSE 40 END, CASE cool WHEN 'C' THEN 85 ELSE 75 END,
  CASE cool WHEN 'C' THEN 100 ELSE 95 END, 1.615 * i, 1.445 * i, 0.935 * i, CASE WHEN lac > 0 THEN 'Internal' ELSE 'None' END,
  'None', 'External', 'Internal' FROM d, v;
INSERT INTO [Inverters] SELECT * FROM [2Q-drives] WHERE InuFamily = '4Q';
DELETE FROM [2Q-drives] WHERE InuFamily = '4Q';

-- regenerative supplies (type designation holds 204A = air cooled, 204C = cold plate): code, cooling, frame, DC power at
-- 400 V, rated line current, IGBT module rating, parallel modules, heat sink Rth, heat sink time constant
CREATE TEMP TABLE s (td TEXT, cool TEXT, frame TEXT, pdc REAL, i REAL, ir REAL, n REAL, rth REAL, t5 REAL);
INSERT INTO s VALUES ('RSU-204A-015','A','B',15,24,50,1,0.2,240), ('RSU-204A-030','A','C',30,45,100,1,0.11,300),
 ('RSU-204A-055','A','D',55,80,150,1,0.06,420), ('RSU-204A-110','A','E',110,160,300,1,0.03,540),
 ('RSU-204A-200','A','G1',200,290,300,2,0.033,600), ('RSU-204C-015','C','B',15,24,50,1,0.12,240),
 ('RSU-204C-030','C','C',30,45,100,1,0.066,300);
CREATE TABLE [4Q-supplies] (TypeDesignation TEXT COLLATE NOCASE, InuFamily TEXT COLLATE NOCASE, FrameType TEXT COLLATE NOCASE,
  DefaultIP TEXT COLLATE NOCASE, Voltage REAL, Fsw REAL, KAlt REAL, Sn REAL, PdcN REAL, I1N REAL, I1Max REAL,
  LineFilter TEXT COLLATE NOCASE, N REAL, Vceo REAL, Rceo REAL, Vfo REAL, Rfo REAL, Esw REAL, Edsw REAL, Vrated REAL,
  PLLmax REAL, PLnoload REAL, Rth1 REAL, Rth2 REAL, Rdth1 REAL, Rdth2 REAL, tau1 REAL, tau2 REAL, Dtau1 REAL, Dtau2 REAL,
  rigbt1 REAL, rigbt2 REAL, rdiode1 REAL, rdiode2 REAL, Rth3 REAL, Rth4 REAL, Rth5 REAL, tau3 REAL, tau4 REAL, tau5 REAL,
  Tilow REAL, Tihigh REAL, Tmax REAL);
-- switching energies as the supply model reads them: Esw per V^2 A, Edsw per V A of the module rating (600 V)
INSERT INTO [4Q-supplies] SELECT td, 'ISU', frame, 'IP20', u, 3000, 0.0001, round(1.732 * u * i / 1000, 1),
  round(pdc * u / 400, 1), i, 1.5 * i, 'LCL', n, 0.8, round(0.9 / ir, 5), 0.8, round(0.8 / ir, 5), 4.44e-10, 1.07e-7, 600,
  0.03, 40 + i, round(15 / ir, 4), round(10 / ir, 4), round(25 / ir, 4), round(10 / ir, 4), 0.005, 0.05, 0.004, 0.04,
  0.3, 0.7, 0.3, 0.7, round(0.15 * rth, 5), round(0.25 * rth, 5), round(0.6 * rth, 5), 2, 20, t5, 90, 125, 150 FROM s, v;

-- Flex drives: code, family, frame, Pn, rated current at 8 kHz, voltage window; one row per switching frequency
-- (MicroFlex families 8 kHz only) and overload class (Heavy duty: 200 % for 3 s, Normal duty: +20 %, 150 % for 60 s)
CREATE TEMP TABLE f (td TEXT, fam TEXT, frame TEXT, pn REAL, i REAL, umin REAL, umax REAL);
INSERT INTO f VALUES ('MFX-003','MicroFlex','A',0.75,3,180,528), ('MFX-006','MicroFlex','A',1.5,6,180,528),
 ('MFX-009','MicroFlex','B',2.2,9,180,528), ('MFE1-003','MicroFlex e100','A',0.75,3,180,528),
 ('MFE1-006','MicroFlex e100','A',1.5,6,180,528), ('MFE1-009','MicroFlex e100','B',2.2,9,180,528),
 ('MFE15-003','MicroFlex e150','A',0.75,3,180,528), ('MFE15-006','MicroFlex e150','A',1.5,6,180,528),
 ('MFE15-009','MicroFlex e150','B',2.2,9,180,528), ('MTE1-005','MotiFlex e100','A',2.2,5,180,528),
 ('MTE1-010','MotiFlex e100','B',4,10,180,528), ('MTE1-016','MotiFlex e100','B',7.5,16,180,528),
 ('MTE1-024','MotiFlex e100','C',11,24,180,528), ('MTE18-005','MotiFlex e180','A',2.2,5,180,528),
 ('MTE18-010','MotiFlex e180','B',4,10,180,528), ('MTE18-016','MotiFlex e180','B',7.5,16,180,528),
 ('MTE18-024','MotiFlex e180','C',11,24,180,528), ('MTE18-040','MotiFlex e180','D',18.5,40,180,528),
 ('MTE18-065','MotiFlex e180','D',30,65,180,528);
CREATE TEMP TABLE w (fsw REAL, k REAL);
INSERT INTO w VALUES (4000, 1.15), (8000, 1.0), (16000, 0.7);
CREATE TEMP TABLE o (ol TEXT, kc REAL, kp REAL, dur REAL);
INSERT INTO o VALUES ('Heavy duty', 1.0, 2.0, 3), ('Normal duty', 1.2, 1.5, 60);
CREATE TABLE [Flex] (TypeDesignation TEXT COLLATE NOCASE, InuFamily TEXT COLLATE NOCASE, FrameType TEXT COLLATE NOCASE,
  DefaultIP TEXT COLLATE NOCASE, Voltage REAL, Fsw REAL, KAlt REAL, Umin REAL, Umax REAL, Pn REAL, Inn REAL, IContOL REAL,
  Ipeak REAL, Ipeakduration REAL, PMax REAL, OLType TEXT COLLATE NOCASE NOT NULL);
INSERT INTO [Flex] SELECT td, fam, frame, 'IP20', 400, fsw, 0.0001, umin, umax, pn, i, round(i * k * kc, 2),
  round(i * k * kc * kp, 2), dur, 2 * pn, ol FROM f, w, o WHERE fam LIKE 'MotiFlex%' OR fsw = 8000;

CREATE TABLE [LoadabCurve] (LoadabilityCurve TEXT COLLATE NOCASE, InuFamily TEXT COLLATE NOCASE,
  MotorFamily TEXT COLLATE NOCASE, Classification TEXT COLLATE NOCASE);
INSERT INTO [LoadabCurve] VALUES ('LC-2Q-STD','2Q','AL-IE3','Standard'), ('LC-2Q-STD','2Q','CI-IE3','Standard'),
 ('LC-2Q-STD','2Q','existing','Standard'), ('LC-4Q-STD','4Q','AL-IE3','Standard'), ('LC-4Q-STD','4Q','CI-IE3','Standard'),
 ('LC-4Q-STD','4Q','existing','Standard');

CREATE TABLE [Derating] (DeratingType TEXT COLLATE NOCASE, TempRiseClass TEXT COLLATE NOCASE, Product TEXT COLLATE NOCASE,
  LoadabilityCurve TEXT COLLATE NOCASE, Item TEXT COLLATE NOCASE, Point INTEGER, Value REAL);
-- motor ambient derating (altitude m, temperature deg C), field weakening point of the supply types, Flex output
-- frequency limit in Hz
INSERT INTO [Derating] VALUES ('Altitude',NULL,'Motor',NULL,'Auto',1000,1.0), ('Altitude',NULL,'Motor',NULL,'Auto',2000,0.94),
 ('Altitude',NULL,'Motor',NULL,'Auto',3000,0.88), ('Altitude',NULL,'Motor',NULL,'Auto',4000,0.82),
 ('Temperature',NULL,'Motor',NULL,'Auto',40,1.0), ('Temperature',NULL,'Motor',NULL,'Auto',45,0.96),
 ('Temperature',NULL,'Motor',NULL,'Auto',50,0.92), ('Temperature',NULL,'Motor',NULL,'Auto',55,0.87),
 ('Temperature',NULL,'Motor',NULL,'Auto',60,0.82), ('Fieldweak',NULL,'Motor',NULL,'DSU',0,0.96),
 ('Fieldweak',NULL,'Motor',NULL,'ISU',0,1.0), ('Fieldweak12puls',NULL,'Motor',NULL,'DSU',0,0.98),
 ('MaxFrequency',NULL,'Flex',NULL,NULL,0,599);
-- motor loadability per unit of rated torque against frequency (Hz on a 50 Hz axis): IC411 self ventilated,
-- IC416 separately ventilated; class F curves are 1.1 x class B
INSERT INTO [Derating]
WITH c(lc) AS (VALUES ('LC-2Q-STD'), ('LC-4Q-STD')), t(cls, k) AS (VALUES ('B', 1.0), ('F', 1.1)),
 p(ic, pt, val) AS (VALUES ('IC411',0,0.5), ('IC411',5,0.55), ('IC411',10,0.65), ('IC411',25,0.85), ('IC411',40,0.95),
 ('IC411',50,1.0), ('IC416',0,0.9), ('IC416',5,0.93), ('IC416',10,0.95), ('IC416',25,0.98), ('IC416',40,1.0),
 ('IC416',50,1.0))
SELECT ic, cls, 'Motor', lc, NULL, pt, round(val * k, 3) FROM c, t, p;

CREATE TABLE [PowerLossConstants] (Poles INTEGER, IECH1 REAL, IECH2 REAL, IECH3 REAL, Kcr REAL, Kfe REAL, r REAL);
-- ventilation share of the no-load losses for frames 63-100, 112-250, 280-710; additional cage and iron loss factors
INSERT INTO [PowerLossConstants] VALUES (2,0.45,0.4,0.35,0.05,0.1,0.5), (4,0.25,0.22,0.18,0.05,0.1,0.5),
 (6,0.15,0.12,0.1,0.05,0.1,0.5), (8,0.1,0.08,0.07,0.05,0.1,0.5);

CREATE TABLE [TauN] (Poles INTEGER, RtdPower REAL, tauN REAL);
-- motor thermal time constant in s against rated power in kW
INSERT INTO [TauN] VALUES (2,1.1,900), (2,5.5,1500), (2,15,2100), (2,45,2700), (2,90,3300), (4,1.1,1200), (4,5.5,1800),
 (4,15,2400), (4,45,3000), (4,90,3600), (6,1.1,1500), (6,5.5,2100), (6,15,2700), (6,45,3300), (6,90,3900);

CREATE TABLE [ExternalBrakingChoppers] (TypeDesignation TEXT COLLATE NOCASE, DefaultIP TEXT COLLATE NOCASE, kAlt REAL,
  Tmax REAL, Pmax REAL, Pn REAL, Rth3 REAL, Rth4 REAL, Rth5 REAL, tau3 REAL, tau4 REAL, tau5 REAL, N REAL, Rmin REAL,
  Udcbraking REAL, fbcsw REAL, Vbcce REAL, rbcce REAL, Rthchopper REAL, Kbrchopper REAL);
-- Pmax and Pn in kW
INSERT INTO [ExternalBrakingChoppers] VALUES
 ('XBC-030','IP20',0.0001,125,30,10,0.1,0.2,0.5,0.2,2,5,1,24,720,1000,1.2,0.018,0.6,1.4e-6),
 ('XBC-060','IP20',0.0001,125,60,20,0.05,0.1,0.25,0.2,2,5,1,12,720,1000,1.2,0.009,0.35,1.4e-6),
 ('XBC-120','IP20',0.0001,125,120,40,0.025,0.05,0.12,0.2,2,5,1,6.5,720,1000,1.2,0.006,0.2,1.4e-6);

CREATE TABLE [BrakingResistors] (TypeDesignation TEXT COLLATE NOCASE, DefaultIP TEXT COLLATE NOCASE, kAlt REAL, Tmax REAL,
  Pmax TEXT, Pn REAL, Rth5 REAL, tau5 REAL, N REAL, R REAL, MatchedINUFrame TEXT COLLATE NOCASE);
-- Pmax (peak, text) and Pn in W, element temperature limit deg C, R in ohm
INSERT INTO [BrakingResistors] VALUES ('BRR-120-0.2','IP21',0.0001,300,'4300',200,1.0,60,1,120,'A'),
 ('BRR-075-0.4','IP21',0.0001,300,'6900',400,0.5,80,1,75,'A'), ('BRR-045-0.6','IP21',0.0001,300,'11500',600,0.33,100,1,45,'A'),
 ('BRR-024-1.2','IP21',0.0001,300,'21600',1200,0.17,150,1,24,'B'), ('BRR-012-2.5','IP21',0.0001,300,'43200',2500,0.08,200,1,12,'C'),
 ('BRR-006-5','IP21',0.0001,300,'79700',5000,0.04,300,1,6.5,'D'), ('BRR-003-9','IP21',0.0001,300,'148000',9000,0.022,400,1,3.5,'E'),
 ('BRR-002-16','IP21',0.0001,300,'259000',16000,0.0125,500,1,2,'G1');

CREATE TABLE [General] (TableName TEXT COLLATE NOCASE, [Updating Date] DATETIME, [Responsible Person] TEXT COLLATE NOCASE);
INSERT INTO [General] SELECT name, '2024-05-06 00:00:00', 'Sizing data' FROM sqlite_master WHERE type = 'table' AND name <> 'General';
