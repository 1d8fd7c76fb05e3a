-- The alert database of the VEW server: the cameras (AlertSources), their views, the alerts and
-- the alerts' images. Load it with: psql -d <database> -f AlertDatabase.sql
CREATE TABLE IF NOT EXISTS AlertSources
(
	ID uuid PRIMARY KEY,
	Name text NOT NULL
);

CREATE TABLE IF NOT EXISTS Views
(
	ID uuid PRIMARY KEY,
	CameraID uuid NOT NULL REFERENCES AlertSources (ID) ON DELETE CASCADE,
	Name text NOT NULL
);

CREATE TABLE IF NOT EXISTS Alerts
(
	ID uuid PRIMARY KEY,
	CameraID uuid NOT NULL REFERENCES AlertSources (ID) ON DELETE CASCADE,
	AlertTime timestamp NOT NULL,
	Description text NOT NULL DEFAULT ''
);

CREATE INDEX IF NOT EXISTS Alerts_AlertTime ON Alerts (AlertTime);

CREATE TABLE IF NOT EXISTS AlertImages
(
	ID serial PRIMARY KEY,
	AlertID uuid NOT NULL REFERENCES Alerts (ID) ON DELETE CASCADE,
	ImageData bytea NOT NULL
);
