CREATE TABLE IF NOT EXISTS Document_bookmarks_prd (Validated_date TEXT NOT NULL);

CREATE TABLE IF NOT EXISTS Country (
    Country_id INTEGER PRIMARY KEY,
    Country_name TEXT NOT NULL,
    Status INTEGER NOT NULL DEFAULT 1
);

INSERT OR IGNORE INTO Country (Country_id, Country_name, Status) VALUES
    (1, 'Australia', 1),
    (2, 'Canada', 1),
    (3, 'Germany', 1),
    (4, 'India', 1),
    (5, 'United Kingdom', 1),
    (6, 'United States', 1);
