-- Tables of the team database (MySQL/MariaDB) that the program's SQL uses. The program reads
-- User, Friends, Laptimes and Multiplayer_V2 rows by column position, so the column order counts.

-- Sign-in and licence rows: 2 userId, 3 encrypted password, 4 user name, 8 hardware fingerprint,
-- 9 licence, 10 licence valid till. Columns 5 to 7 hold nothing that the program reads or writes;
-- they keep the positions of 8 to 10.
CREATE TABLE IF NOT EXISTS `User`
(id BIGINT NOT NULL AUTO_INCREMENT,
dateEntered DATETIME,
userId BIGINT UNSIGNED NOT NULL,
userPW VARCHAR(255),
userName VARCHAR(50),
reserved5 VARCHAR(50),
reserved6 VARCHAR(50),
reserved7 VARCHAR(50),
hwFingerprint VARCHAR(64) NOT NULL DEFAULT '0',
licenseId INT NOT NULL DEFAULT 0,
licenseValidUntil DATE,
PRIMARY KEY (id)) ENGINE=InnoDB;

-- friendStatus: 1 request sent, 3 friends, 4 blocked.
CREATE TABLE IF NOT EXISTS `Friends`
(id BIGINT NOT NULL AUTO_INCREMENT,
dateEntered DATETIME NOT NULL,
userFirstId BIGINT UNSIGNED NOT NULL,
userSecondId BIGINT UNSIGNED NOT NULL,
friendStatus INT NOT NULL,
PRIMARY KEY (id)) ENGINE=InnoDB;

-- The tables below are the ones that the program itself creates when missing.
-- Laptimes.session holds the session names of mSession3 ('Q1', 'Race', 'Time Trial', ...), which
-- the hall of fame looks laps up by.
CREATE TABLE IF NOT EXISTS `Laptimes`
(id BIGINT NOT NULL AUTO_INCREMENT,
date VARCHAR(50),
userId BIGINT UNSIGNED NOT NULL,
userName VARCHAR(50),
track VARCHAR(50),
session VARCHAR(50),
car VARCHAR(50),
lapTime DOUBLE(10,3),
S1 DOUBLE(10,3),
S2 DOUBLE(10,3),
S3 DOUBLE(10,3),
formula VARCHAR(20),
gameYear INT UNSIGNED,
PRIMARY KEY (id)) ENGINE=InnoDB;

CREATE TABLE IF NOT EXISTS `Multiplayer_V2`
(id BIGINT NOT NULL AUTO_INCREMENT,
dateEntered DATETIME NOT NULL,
session BIGINT UNSIGNED NOT NULL,
racenumber INT,
nation INT,
driverID INT,
driverAbrv VARCHAR(10),
driverName VARCHAR(50),
PRIMARY KEY (id)) ENGINE=InnoDB;

-- distanceDriven: the whole metres of TT_DistanceDriven.
CREATE TABLE IF NOT EXISTS `Survey2021`
(id BIGINT NOT NULL AUTO_INCREMENT,
dateEntered DATETIME NOT NULL,
ttId BIGINT(20),
appVersion varchar(20),
appStarted int(11),
appCrashed int(11),
distanceDriven double(11,0),
agreedOnSurvey INT,
useCase varchar(300),
ttLike varchar(5000),
ttUnlike varchar(5000),
rating INT,
email varchar(256),
PRIMARY KEY (id)) ENGINE=InnoDB;

-- Leaderboard, FinalClassification, SessionInfo and SessionId are the online database of
-- Options/Database (pOnlineDatabase*); they can live in the same database or in another one.
CREATE TABLE IF NOT EXISTS `Leaderboard`
(id BIGINT NOT NULL AUTO_INCREMENT,
sessionId BIGINT unsigned,
sessionName VARCHAR(50),
driverPos INT,
driverName VARCHAR(50),
driverRaceNumber INT,
timeGap VARCHAR(10),
lastLapTime VARCHAR(10),
penaltyTime INT,
tyre VARCHAR(10),
stops INT,
wingDamageLeft INT,
wingDamageRight INT,
tyreWear INT,
S1 VARCHAR(10),
S2 VARCHAR(10),
S3 VARCHAR(10),
sessionType varchar(20),
driverTeam varchar(50),
driverNationalty varchar(20),
driverStatus varchar(20),
lastLapTimeT VARCHAR(10),
resultStatus varchar(20),
PRIMARY KEY (id)) ENGINE=InnoDB;

CREATE TABLE IF NOT EXISTS `FinalClassification`
(id BIGINT NOT NULL AUTO_INCREMENT,
sessionId BIGINT unsigned,
sessionName VARCHAR(50),
driverPos INT,
driverGridPos INT,
driverName VARCHAR(50),
driverRaceNumber INT,
driverResult VARCHAR(50),
driverLaps INT,
bestLapTime VARCHAR(10),
totalRaceTime VARCHAR(10),
penaltyTime INT,
numPenalty INT,
numPitstops INT,
numPoints INT,
sessionType varchar(20),
driverTeam varchar(50),
driverNationalty varchar(20),
driverStatus varchar(20),
PRIMARY KEY (id)) ENGINE=InnoDB;

-- trackId holds the track's name (mTrack), such as 'Baku (Azerbaijan)'.
CREATE TABLE IF NOT EXISTS `SessionInfo`
(id BIGINT NOT NULL AUTO_INCREMENT,
sessionId BIGINT unsigned,
sessionName VARCHAR(50),
weather VARCHAR(15),
trackTemp VARCHAR(15),
airTemp VARCHAR(15),
sessionType VARCHAR(15),
currentLap INT,
totalLaps INT,
trackId VARCHAR(50),
sessionTimeLeft VARCHAR(10),
weatherForeCast VARCHAR(50),
trackLength VARCHAR(10),
bestS1 VARCHAR(10),
bestS1Driver VARCHAR(50),
bestS2 VARCHAR(10),
bestS2Driver VARCHAR(50),
bestS3 VARCHAR(10),
bestS3Driver VARCHAR(50),
bestLap VARCHAR(10),
bestLapDriver VARCHAR(50),
flag VARCHAR(10),
warnings VARCHAR(100),
weather0 VARCHAR(15),
weather5 VARCHAR(15),
weather10 VARCHAR(15),
weather15 VARCHAR(15),
safetyCarStatus INT,
PRIMARY KEY (id)) ENGINE=InnoDB;

CREATE TABLE IF NOT EXISTS `SessionId`
(id BIGINT NOT NULL AUTO_INCREMENT,
date BIGINT unsigned,
sessionId BIGINT unsigned,
sessionName VARCHAR(50),
PRIMARY KEY (id)) ENGINE=InnoDB;
