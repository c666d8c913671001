-- Reference rows for the example and the tests (see README.md).
SET sql_mode = 'ORACLE';

-- Countries
INSERT INTO v_land (land_id, alpha_code, bezeichnung, b_aktiv) VALUES (8100, 'CH', 'Schweiz', 1);
INSERT INTO v_land (land_id, alpha_code, bezeichnung, b_aktiv) VALUES (8207, 'DE', 'Deutschland', 1);
INSERT INTO v_land (land_id, alpha_code, bezeichnung, b_aktiv) VALUES (8212, 'FR', 'Frankreich', 1);
INSERT INTO v_land (land_id, alpha_code, bezeichnung, b_aktiv) VALUES (8218, 'IT', 'Italien', 1);
INSERT INTO v_land (land_id, alpha_code, bezeichnung, b_aktiv) VALUES (8231, 'PT', 'Portugal', 1);

-- Cantons, and cantons and countries of origin: ids 198-223 are the cantons
INSERT INTO v_kanton_land (kanton_land_id, alpha_code, bezeichnung, b_aktiv) VALUES (8207, 'DE', 'Deutschland', 1);
INSERT INTO v_kanton_land (kanton_land_id, alpha_code, bezeichnung, b_aktiv) VALUES (8218, 'IT', 'Italien', 1);
INSERT INTO v_kanton (kanton_id, autokennzeichen, bezeichnung, b_aktiv) VALUES (1, 'ZH', 'Zürich', 1);
INSERT INTO v_kanton (kanton_id, autokennzeichen, bezeichnung, b_aktiv) VALUES (2, 'BE', 'Bern', 1);
INSERT INTO v_kanton (kanton_id, autokennzeichen, bezeichnung, b_aktiv) VALUES (3, 'LU', 'Luzern', 1);
INSERT INTO v_kanton (kanton_id, autokennzeichen, bezeichnung, b_aktiv) VALUES (4, 'UR', 'Uri', 1);
INSERT INTO v_kanton (kanton_id, autokennzeichen, bezeichnung, b_aktiv) VALUES (5, 'SZ', 'Schwyz', 1);
INSERT INTO v_kanton (kanton_id, autokennzeichen, bezeichnung, b_aktiv) VALUES (6, 'OW', 'Obwalden', 1);
INSERT INTO v_kanton (kanton_id, autokennzeichen, bezeichnung, b_aktiv) VALUES (7, 'NW', 'Nidwalden', 1);
INSERT INTO v_kanton (kanton_id, autokennzeichen, bezeichnung, b_aktiv) VALUES (8, 'GL', 'Glarus', 1);
INSERT INTO v_kanton (kanton_id, autokennzeichen, bezeichnung, b_aktiv) VALUES (9, 'ZG', 'Zug', 1);
INSERT INTO v_kanton (kanton_id, autokennzeichen, bezeichnung, b_aktiv) VALUES (10, 'FR', 'Freiburg', 1);
INSERT INTO v_kanton (kanton_id, autokennzeichen, bezeichnung, b_aktiv) VALUES (11, 'SO', 'Solothurn', 1);
INSERT INTO v_kanton (kanton_id, autokennzeichen, bezeichnung, b_aktiv) VALUES (12, 'BS', 'Basel-Stadt', 1);
INSERT INTO v_kanton (kanton_id, autokennzeichen, bezeichnung, b_aktiv) VALUES (13, 'BL', 'Basel-Landschaft', 1);
INSERT INTO v_kanton (kanton_id, autokennzeichen, bezeichnung, b_aktiv) VALUES (14, 'SH', 'Schaffhausen', 1);
INSERT INTO v_kanton (kanton_id, autokennzeichen, bezeichnung, b_aktiv) VALUES (15, 'AR', 'Appenzell Ausserrhoden', 1);
INSERT INTO v_kanton (kanton_id, autokennzeichen, bezeichnung, b_aktiv) VALUES (16, 'AI', 'Appenzell Innerrhoden', 1);
INSERT INTO v_kanton (kanton_id, autokennzeichen, bezeichnung, b_aktiv) VALUES (17, 'SG', 'St. Gallen', 1);
INSERT INTO v_kanton (kanton_id, autokennzeichen, bezeichnung, b_aktiv) VALUES (18, 'GR', 'Graubünden', 1);
INSERT INTO v_kanton (kanton_id, autokennzeichen, bezeichnung, b_aktiv) VALUES (19, 'AG', 'Aargau', 1);
INSERT INTO v_kanton (kanton_id, autokennzeichen, bezeichnung, b_aktiv) VALUES (20, 'TG', 'Thurgau', 1);
INSERT INTO v_kanton (kanton_id, autokennzeichen, bezeichnung, b_aktiv) VALUES (21, 'TI', 'Tessin', 1);
INSERT INTO v_kanton (kanton_id, autokennzeichen, bezeichnung, b_aktiv) VALUES (22, 'VD', 'Waadt', 1);
INSERT INTO v_kanton (kanton_id, autokennzeichen, bezeichnung, b_aktiv) VALUES (23, 'VS', 'Wallis', 1);
INSERT INTO v_kanton (kanton_id, autokennzeichen, bezeichnung, b_aktiv) VALUES (24, 'NE', 'Neuenburg', 1);
INSERT INTO v_kanton (kanton_id, autokennzeichen, bezeichnung, b_aktiv) VALUES (25, 'GE', 'Genf', 1);
INSERT INTO v_kanton (kanton_id, autokennzeichen, bezeichnung, b_aktiv) VALUES (26, 'JU', 'Jura', 1);
INSERT INTO v_kanton_land (kanton_land_id, alpha_code, bezeichnung, b_aktiv) VALUES (198, 'ZH', 'Zürich', 1);
INSERT INTO v_kanton_land (kanton_land_id, alpha_code, bezeichnung, b_aktiv) VALUES (199, 'BE', 'Bern', 1);
INSERT INTO v_kanton_land (kanton_land_id, alpha_code, bezeichnung, b_aktiv) VALUES (200, 'LU', 'Luzern', 1);
INSERT INTO v_kanton_land (kanton_land_id, alpha_code, bezeichnung, b_aktiv) VALUES (201, 'UR', 'Uri', 1);
INSERT INTO v_kanton_land (kanton_land_id, alpha_code, bezeichnung, b_aktiv) VALUES (202, 'SZ', 'Schwyz', 1);
INSERT INTO v_kanton_land (kanton_land_id, alpha_code, bezeichnung, b_aktiv) VALUES (203, 'OW', 'Obwalden', 1);
INSERT INTO v_kanton_land (kanton_land_id, alpha_code, bezeichnung, b_aktiv) VALUES (204, 'NW', 'Nidwalden', 1);
INSERT INTO v_kanton_land (kanton_land_id, alpha_code, bezeichnung, b_aktiv) VALUES (205, 'GL', 'Glarus', 1);
INSERT INTO v_kanton_land (kanton_land_id, alpha_code, bezeichnung, b_aktiv) VALUES (206, 'ZG', 'Zug', 1);
INSERT INTO v_kanton_land (kanton_land_id, alpha_code, bezeichnung, b_aktiv) VALUES (207, 'FR', 'Freiburg', 1);
INSERT INTO v_kanton_land (kanton_land_id, alpha_code, bezeichnung, b_aktiv) VALUES (208, 'SO', 'Solothurn', 1);
INSERT INTO v_kanton_land (kanton_land_id, alpha_code, bezeichnung, b_aktiv) VALUES (209, 'BS', 'Basel-Stadt', 1);
INSERT INTO v_kanton_land (kanton_land_id, alpha_code, bezeichnung, b_aktiv) VALUES (210, 'BL', 'Basel-Landschaft', 1);
INSERT INTO v_kanton_land (kanton_land_id, alpha_code, bezeichnung, b_aktiv) VALUES (211, 'SH', 'Schaffhausen', 1);
INSERT INTO v_kanton_land (kanton_land_id, alpha_code, bezeichnung, b_aktiv) VALUES (212, 'AR', 'Appenzell Ausserrhoden', 1);
INSERT INTO v_kanton_land (kanton_land_id, alpha_code, bezeichnung, b_aktiv) VALUES (213, 'AI', 'Appenzell Innerrhoden', 1);
INSERT INTO v_kanton_land (kanton_land_id, alpha_code, bezeichnung, b_aktiv) VALUES (214, 'SG', 'St. Gallen', 1);
INSERT INTO v_kanton_land (kanton_land_id, alpha_code, bezeichnung, b_aktiv) VALUES (215, 'GR', 'Graubünden', 1);
INSERT INTO v_kanton_land (kanton_land_id, alpha_code, bezeichnung, b_aktiv) VALUES (216, 'AG', 'Aargau', 1);
INSERT INTO v_kanton_land (kanton_land_id, alpha_code, bezeichnung, b_aktiv) VALUES (217, 'TG', 'Thurgau', 1);
INSERT INTO v_kanton_land (kanton_land_id, alpha_code, bezeichnung, b_aktiv) VALUES (218, 'TI', 'Tessin', 1);
INSERT INTO v_kanton_land (kanton_land_id, alpha_code, bezeichnung, b_aktiv) VALUES (219, 'VD', 'Waadt', 1);
INSERT INTO v_kanton_land (kanton_land_id, alpha_code, bezeichnung, b_aktiv) VALUES (220, 'VS', 'Wallis', 1);
INSERT INTO v_kanton_land (kanton_land_id, alpha_code, bezeichnung, b_aktiv) VALUES (221, 'NE', 'Neuenburg', 1);
INSERT INTO v_kanton_land (kanton_land_id, alpha_code, bezeichnung, b_aktiv) VALUES (222, 'GE', 'Genf', 1);
INSERT INTO v_kanton_land (kanton_land_id, alpha_code, bezeichnung, b_aktiv) VALUES (223, 'JU', 'Jura', 1);

-- Branches (NOGA 2008 sections); B is no longer active
INSERT INTO v_branche (branche_id, alpha_code_2008, bezeichnung, b_aktiv) VALUES (1, 'A', 'Land- und Forstwirtschaft', 1);
INSERT INTO v_branche (branche_id, alpha_code_2008, bezeichnung, b_aktiv) VALUES (2, 'B', 'Bergbau', 0);
INSERT INTO v_branche (branche_id, alpha_code_2008, bezeichnung, b_aktiv) VALUES (3, 'C', 'Verarbeitendes Gewerbe', 1);
INSERT INTO v_branche (branche_id, alpha_code_2008, bezeichnung, b_aktiv) VALUES (7, 'G', 'Handel', 1);
INSERT INTO v_branche (branche_id, alpha_code_2008, bezeichnung, b_aktiv) VALUES (9, 'I', 'Gastgewerbe', 1);

-- A site per canton of the example
INSERT INTO standort (standort_id, kanton_id, bezeichnung) VALUES (1, 1, 'Standort Zürich');
INSERT INTO standort (standort_id, kanton_id, bezeichnung) VALUES (2, 2, 'Standort Bern');
INSERT INTO standort (standort_id, kanton_id, bezeichnung) VALUES (3, 3, 'Standort Luzern');

-- Providers: two active, one inactive
INSERT INTO sozialleistungstraeger (sozialleistungstraeger_id, kanton_id, bezeichnung, b_aktiv) VALUES (101, 1, 'Sozialdienst Winterthur', 1);
INSERT INTO sozialleistungstraeger (sozialleistungstraeger_id, kanton_id, bezeichnung, b_aktiv) VALUES (201, 2, 'Sozialdienst Thun', 1);
INSERT INTO sozialleistungstraeger (sozialleistungstraeger_id, kanton_id, bezeichnung, b_aktiv) VALUES (102, 1, 'Sozialdienst Uster', 0);

-- Users: one of site Zurich, one of site Zurich with the import privilege
INSERT INTO benutzer (user_id, standort_id, name, b_import_privileg) VALUES (1, 1, 'erfasser', 0);
INSERT INTO benutzer (user_id, standort_id, name, b_import_privileg) VALUES (2, 1, 'admin', 1);

-- Default delivery deadlines (day and month)
INSERT INTO kanton_lieferfrist (kanton_id, tag_monat) VALUES (1, '31.03.');
INSERT INTO kanton_lieferfrist (kanton_id, tag_monat) VALUES (2, '30.04.');
INSERT INTO kanton_lieferfrist (kanton_id, tag_monat) VALUES (3, '31.03.');

-- Reasons for dossiers not imported, per site
INSERT INTO grund_nicht_importiert (grund_id, standort_id, bezeichnung) VALUES (1, 1, 'Letzte Zahlung vor dem 1. Juli des Vorjahres');
INSERT INTO grund_nicht_importiert (grund_id, standort_id, bezeichnung) VALUES (2, 1, 'Keine erste Auszahlung im Erhebungsjahr');
INSERT INTO grund_nicht_importiert (grund_id, standort_id, bezeichnung) VALUES (1, 2, 'Letzte Zahlung vor dem 1. Juli des Vorjahres');
INSERT INTO grund_nicht_importiert (grund_id, standort_id, bezeichnung) VALUES (2, 2, 'Keine erste Auszahlung im Erhebungsjahr');
INSERT INTO grund_nicht_importiert (grund_id, standort_id, bezeichnung) VALUES (1, 3, 'Letzte Zahlung vor dem 1. Juli des Vorjahres');
INSERT INTO grund_nicht_importiert (grund_id, standort_id, bezeichnung) VALUES (2, 3, 'Keine erste Auszahlung im Erhebungsjahr');
