-- Schema of the SolleFen import in its plainest working form. MariaDB stands in for Oracle
-- (see README.md): the file is loaded in sql_mode=ORACLE, as the library's sessions run.
SET sql_mode = 'ORACLE';

CREATE SEQUENCE NEXT_ID START WITH 1000 INCREMENT BY 1;

-- Code tables (code -> id); b_aktiv = 0 marks a code that is no longer active
CREATE TABLE v_land (land_id NUMBER(10) PRIMARY KEY, alpha_code VARCHAR2(10) NOT NULL, bezeichnung VARCHAR2(100), b_aktiv NUMBER(1) DEFAULT 1 NOT NULL);
CREATE TABLE v_kanton_land (kanton_land_id NUMBER(10) PRIMARY KEY, alpha_code VARCHAR2(10) NOT NULL, bezeichnung VARCHAR2(100), b_aktiv NUMBER(1) DEFAULT 1 NOT NULL);
CREATE TABLE v_kanton (kanton_id NUMBER(10) PRIMARY KEY, autokennzeichen VARCHAR2(2) NOT NULL, bezeichnung VARCHAR2(100), b_aktiv NUMBER(1) DEFAULT 1 NOT NULL);
CREATE TABLE v_branche (branche_id NUMBER(10) PRIMARY KEY, alpha_code_2008 VARCHAR2(10) NOT NULL, bezeichnung VARCHAR2(100), b_aktiv NUMBER(1) DEFAULT 1 NOT NULL);

-- Sites, providers, users, delivery deadlines and reasons for dossiers not imported
CREATE TABLE standort (standort_id NUMBER(10) PRIMARY KEY, kanton_id NUMBER(10) NOT NULL, bezeichnung VARCHAR2(100));
CREATE TABLE sozialleistungstraeger (sozialleistungstraeger_id NUMBER(10) PRIMARY KEY, kanton_id NUMBER(10) NOT NULL, bezeichnung VARCHAR2(100), b_aktiv NUMBER(1) NOT NULL);
CREATE TABLE benutzer (user_id NUMBER(10) PRIMARY KEY, standort_id NUMBER(10), name VARCHAR2(100), b_import_privileg NUMBER(1) DEFAULT 0 NOT NULL);
CREATE TABLE kanton_lieferfrist (kanton_id NUMBER(10) PRIMARY KEY, tag_monat VARCHAR2(6) NOT NULL);
CREATE TABLE grund_nicht_importiert (grund_id NUMBER(10) NOT NULL, standort_id NUMBER(10) NOT NULL, bezeichnung VARCHAR2(200) NOT NULL, PRIMARY KEY (grund_id, standort_id));

-- Import records
CREATE TABLE import_laeufe (
  importlauf_id NUMBER(10) PRIMARY KEY,
  user_id NUMBER(10),
  import_file VARCHAR2(500),
  import_datum DATE
);

CREATE TABLE soz_leistungstraeger_lieferung (
  soz_traeger_lieferung_id NUMBER(10) PRIMARY KEY,
  standort_id NUMBER(10),
  sozialleistungstraeger_id NUMBER(10) NOT NULL,
  kanton_id NUMBER(10),
  importlauf_id NUMBER(10),
  lieferstatus_id NUMBER(10),
  jahr NUMBER(4) NOT NULL,
  in_arbeit_user_id NUMBER(10),
  in_arbeit_datum DATE,
  datum_erster_import DATE,
  datum_letzter_import DATE,
  datum_lieferfrist DATE
);

CREATE TABLE soz_leistungstraeger_registration (
  registration_id NUMBER(10) PRIMARY KEY,
  lieferung_id NUMBER(10) NOT NULL,
  standort_id NUMBER(10),
  sozialleistungstraeger_id NUMBER(10),
  datei VARCHAR2(500),
  registrations_datum DATE,
  export_format NUMBER(10),
  anzahl_dossiers NUMBER(10),
  anzahl_fehler NUMBER(10),
  anzahl_anfangszustand NUMBER(10),
  anzahl_stichtagszustand NUMBER(10)
);

CREATE TABLE soz_leistungstraeger_datenimport (
  datenimport_id NUMBER(10) PRIMARY KEY,
  lieferung_id NUMBER(10) NOT NULL,
  registration_id NUMBER(10),
  standort_id NUMBER(10),
  importlauf_id NUMBER(10),
  aufbereitungsphase_id NUMBER(10),
  import_datei VARCHAR2(500),
  log_datei VARCHAR2(500),
  anzahl_dossiers_gelesen NUMBER(10),
  anzahl_dossiers_importiert NUMBER(10),
  ffs_id VARCHAR2(100),
  ffs_version VARCHAR2(100),
  export_id VARCHAR2(100),
  sedex_id VARCHAR2(100),
  feedback_sprache NUMBER(1),
  erhebungsjahr NUMBER(4),
  export_datum DATE,
  ist_prod NUMBER(1),
  voll_lieferung NUMBER(1),
  total_dossiers NUMBER(10),
  total_anfangszustaende NUMBER(10),
  total_stichtagszustaende NUMBER(10),
  plausi_version NUMBER(10),
  sprache_id NUMBER(10)
);

-- Raw tables: one column per stored property of the row class (ImportModel2)
-- The child tables' rows go with their dossier (ON DELETE CASCADE): a replaced dossier is deleted
-- from the dossier tables only (ISOSOracleImport.DeleteShDossier).
CREATE TABLE roh_sh_dossier (
  sh_dossier_id NUMBER(10) NOT NULL,
  version NUMBER(10) NOT NULL,
  ins_dat DATE,
  soz_traeger_lieferung_id NUMBER(10),
  soz_traeger_registration_id NUMBER(10),
  soz_traeger_datenimport_id NUMBER(10),
  standort_id NUMBER(10),
  betrag_bruttobedarf NUMBER(12,2),
  dat_letzte_zahlung DATE,
  wohnkosten_inkl_nk NUMBER(12,2),
  sh_fremd_id VARCHAR2(100),
  betrag_nettobedarf_skos NUMBER(12,2),
  b_vermoegensfreibetrag NUMBER(1),
  jahr NUMBER(10) NOT NULL,
  b_zuschuss_gemeinde NUMBER(1),
  betrag_tot_ausz_krankheit NUMBER(12,2),
  b_bezug_stichtag NUMBER(1),
  b_ber_skos_2005 NUMBER(1),
  anz_pflegefaelle_hh NUMBER(10),
  b_ueberbrueckung NUMBER(1),
  betrag_zugesprochen NUMBER(12,2),
  ue_monatssozialversleistungen NUMBER(12,2),
  b_neubezuegerrecord NUMBER(10) NOT NULL,
  ue_monatserwerbseinkommen NUMBER(12,2),
  b_ergaenzung_bund NUMBER(1),
  dat_erste_auszahlung DATE,
  b_weitere_ue_einkommen NUMBER(1),
  wohnungsgroesse_id NUMBER(10),
  dossiernummer NUMBER(10) NOT NULL,
  dat_beginn_anspruch DATE,
  sh_wohnsituation_id NUMBER(10),
  anz_personen_ue NUMBER(10),
  betrag_ausbez_beihilfe_kanton NUMBER(12,2),
  betrag_zugesprochen_el_bund NUMBER(12,2),
  b_wohneigentum NUMBER(1),
  sh_leistungsart_id NUMBER(10),
  dat_abgeschlossen DATE,
  gemeinde_id NUMBER(10) NOT NULL,
  sozialleistungstraeger_id NUMBER(10) NOT NULL,
  pfleger_id NUMBER(10),
  antragsart_id NUMBER(10),
  beendigungsgrund_id NUMBER(10),
  b_guthaben_pensionskasse NUMBER(1),
  ue_monatsleistungen_bedarf NUMBER(12,2),
  ue_monatseinkommen NUMBER(12,2),
  betrag_ausbezahlt_el_bund NUMBER(12,2),
  betrag_zugespr_beihilfe_kanton NUMBER(12,2),
  dat_aufnahme DATE,
  ue_monats_zusatzeinkommen NUMBER(12,2),
  b_frueher_unterstuetzt NUMBER(1),
  anz_personen_hh NUMBER(10),
  sh_leistungstyp_id NUMBER(10) NOT NULL,
  betrag_tot_auszahlungen NUMBER(12,2),
  dauer_unterstuetzung_mt NUMBER(10),
  betrag_zugespr_zuschuss_gem NUMBER(12,2),
  betrag_ausbez_zuschuss_gem NUMBER(12,2),
  PRIMARY KEY (sh_dossier_id)
);

CREATE TABLE roh_antragsteller (
  sh_dossier_id NUMBER(10) NOT NULL,
  version NUMBER(10) NOT NULL,
  b_plausiproblem NUMBER(1),
  ins_dat DATE,
  ahv_nr8 VARCHAR2(64),
  ahv_nr3 VARCHAR2(64),
  dat_in_gemeinde_seit DATE,
  dat_im_kanton_seit DATE,
  branche_id VARCHAR2(64),
  zuzug_kant_kanton_id NUMBER(10),
  aufenthaltsstatus_id NUMBER(10),
  dat_ausgesteuert DATE,
  b_kk_praemienzuschuss NUMBER(1),
  auf_gemeinde_id NUMBER(10),
  in_ch_seit_jahr NUMBER(10),
  invaliditaetsgrad_id NUMBER(10),
  ust_gemeinde_id NUMBER(10),
  ust_ort VARCHAR2(100),
  b_kk_zusatzversicherung NUMBER(1),
  dat_geburt DATE,
  zuzug_gem_land_id NUMBER(10),
  dat_stempelbeginn DATE,
  teilzeit_grund1_id NUMBER(10),
  person_fremd_id VARCHAR2(100),
  auf_ort VARCHAR2(100),
  abgebr_ausbildung_id NUMBER(10),
  teilzeit_grund2_id NUMBER(10),
  ausbildung_id NUMBER(10),
  kk_name VARCHAR2(100),
  ust_plz VARCHAR2(100),
  nachname VARCHAR2(100),
  b_iv_eingliederung NUMBER(1),
  geschlecht_id NUMBER(10),
  aktueller_beruf_id NUMBER(10),
  nationalitaet_land_id NUMBER(10),
  buerger_gemeinde_id NUMBER(10),
  anz_arbeitslos_3j NUMBER(10),
  b_kk_grundversicherung NUMBER(1),
  beschaeftigungsgrad_id NUMBER(10),
  auf_plz VARCHAR2(100),
  b_ausgesteuert NUMBER(1),
  arbeitszeit_woche NUMBER(12,2),
  zvr_ort VARCHAR2(100),
  zuzug_gem_gemeinde_id NUMBER(10),
  betrag_mietanteil NUMBER(12,2),
  erlernter_beruf_id NUMBER(10),
  kk_praemie_mt NUMBER(12,2),
  zivilstand_id NUMBER(10),
  vorname VARCHAR2(100),
  b_allein_im_hh NUMBER(1),
  kk_zuschuss_betrag NUMBER(12,2),
  hilflosigkeitsgrad_id NUMBER(10),
  zuzug_kant_land_id NUMBER(10),
  versichertennummer VARCHAR2(64),
  zvr_gemeinde_id NUMBER(10),
  b_ausb_abgebrochen NUMBER(1),
  b_arbeit_unregelmaessig NUMBER(1),
  zvr_plz VARCHAR2(100),
  FOREIGN KEY (sh_dossier_id) REFERENCES roh_sh_dossier (sh_dossier_id) ON DELETE CASCADE
);

CREATE TABLE roh_antragsteller_albv (
  sh_dossier_id NUMBER(10) NOT NULL,
  version NUMBER(10) NOT NULL,
  ins_dat DATE,
  antragsart_id NUMBER(10),
  dat_erste_auszahlung DATE,
  betrag_tot_auszahlungen NUMBER(12,2),
  dat_letzte_zahlung DATE,
  b_bezug_stichtag NUMBER(1),
  betrag_zugesprochen NUMBER(12,2),
  FOREIGN KEY (sh_dossier_id) REFERENCES roh_sh_dossier (sh_dossier_id) ON DELETE CASCADE
);

CREATE TABLE roh_antragsteller_bedarf (
  sh_dossier_id NUMBER(10) NOT NULL,
  version NUMBER(10) NOT NULL,
  ins_dat DATE,
  betrag NUMBER(12,2),
  massnahme_grund_id NUMBER(10),
  b_in_abklaerung NUMBER(1),
  bedarfsart_id NUMBER(10),
  FOREIGN KEY (sh_dossier_id) REFERENCES roh_sh_dossier (sh_dossier_id) ON DELETE CASCADE
);

CREATE TABLE roh_antragsteller_einkommen (
  sh_dossier_id NUMBER(10) NOT NULL,
  version NUMBER(10) NOT NULL,
  ins_dat DATE,
  betrag NUMBER(12,2),
  b_in_abklaerung NUMBER(1),
  einkommensart_id NUMBER(10),
  FOREIGN KEY (sh_dossier_id) REFERENCES roh_sh_dossier (sh_dossier_id) ON DELETE CASCADE
);

CREATE TABLE roh_antragsteller_erwerbsit (
  sh_dossier_id NUMBER(10) NOT NULL,
  version NUMBER(10) NOT NULL,
  ins_dat DATE,
  indx NUMBER(10),
  erwerbsituation_id NUMBER(10) NOT NULL,
  FOREIGN KEY (sh_dossier_id) REFERENCES roh_sh_dossier (sh_dossier_id) ON DELETE CASCADE
);

CREATE TABLE roh_sh_ausgabe (
  sh_dossier_id NUMBER(10) NOT NULL,
  version NUMBER(10) NOT NULL,
  ins_dat DATE,
  betrag NUMBER(12,2),
  b_in_abklaerung NUMBER(1),
  ausgabeart_id NUMBER(10),
  FOREIGN KEY (sh_dossier_id) REFERENCES roh_sh_dossier (sh_dossier_id) ON DELETE CASCADE
);

CREATE TABLE roh_sh_bedarf (
  sh_dossier_id NUMBER(10) NOT NULL,
  version NUMBER(10) NOT NULL,
  ins_dat DATE,
  betrag NUMBER(12,2),
  bedarfsart_id NUMBER(10),
  FOREIGN KEY (sh_dossier_id) REFERENCES roh_sh_dossier (sh_dossier_id) ON DELETE CASCADE
);

CREATE TABLE roh_sh_massnahme (
  sh_dossier_id NUMBER(10) NOT NULL,
  version NUMBER(10) NOT NULL,
  ins_dat DATE,
  massnahme_id NUMBER(10),
  wert VARCHAR2(100),
  kommentar VARCHAR2(100),
  FOREIGN KEY (sh_dossier_id) REFERENCES roh_sh_dossier (sh_dossier_id) ON DELETE CASCADE
);

CREATE TABLE roh_sh_merkmal (
  sh_dossier_id NUMBER(10) NOT NULL,
  version NUMBER(10) NOT NULL,
  ins_dat DATE,
  merkmal_id NUMBER(10),
  wert VARCHAR2(100),
  FOREIGN KEY (sh_dossier_id) REFERENCES roh_sh_dossier (sh_dossier_id) ON DELETE CASCADE
);

CREATE TABLE roh_sh_auszahlung_monat (
  sh_dossier_id NUMBER(10) NOT NULL,
  version NUMBER(10) NOT NULL,
  ins_dat DATE,
  monat_id NUMBER(10),
  betrag NUMBER(12,2),
  FOREIGN KEY (sh_dossier_id) REFERENCES roh_sh_dossier (sh_dossier_id) ON DELETE CASCADE
);

CREATE TABLE roh_sh_zusatzeinkommen (
  sh_dossier_id NUMBER(10) NOT NULL,
  version NUMBER(10) NOT NULL,
  ins_dat DATE,
  betrag NUMBER(12,2),
  b_in_abklaerung NUMBER(1),
  sh_einkommensart_id NUMBER(10),
  FOREIGN KEY (sh_dossier_id) REFERENCES roh_sh_dossier (sh_dossier_id) ON DELETE CASCADE
);

CREATE TABLE roh_sh_wbsl_einkommen (
  sh_dossier_id NUMBER(10) NOT NULL,
  version NUMBER(10) NOT NULL,
  ins_dat DATE,
  b_in_abklaerung NUMBER(1),
  sh_einkommensart_id NUMBER(10),
  FOREIGN KEY (sh_dossier_id) REFERENCES roh_sh_dossier (sh_dossier_id) ON DELETE CASCADE
);

CREATE TABLE roh_ue_person (
  sh_dossier_id NUMBER(10) NOT NULL,
  version NUMBER(10) NOT NULL,
  ue_person_id NUMBER(10) NOT NULL,
  ins_dat DATE,
  geburtsjahr NUMBER(10),
  ahv_nr8 VARCHAR2(64),
  ahv_nr3 VARCHAR2(64),
  ausbildung_id NUMBER(10),
  verwandtschaftsgrad_id NUMBER(10),
  hilflosigkeitsgrad_id NUMBER(10),
  person_fremd_id VARCHAR2(100),
  versichertennummer VARCHAR2(64),
  beschaeftigungsgrad_id NUMBER(10),
  nationalitaet_land_id NUMBER(10),
  aufenthaltsstatus_id NUMBER(10),
  geschlecht_id NUMBER(10),
  invaliditaetsgrad_id NUMBER(10),
  tagmonat VARCHAR2(100),
  in_ch_seit_jahr NUMBER(10),
  zivilstand_id NUMBER(10),
  FOREIGN KEY (sh_dossier_id) REFERENCES roh_sh_dossier (sh_dossier_id) ON DELETE CASCADE
);

CREATE TABLE roh_ue_person_albv (
  sh_dossier_id NUMBER(10) NOT NULL,
  version NUMBER(10) NOT NULL,
  ue_person_id NUMBER(10) NOT NULL,
  ins_dat DATE,
  antragsart_id NUMBER(10),
  dat_erste_auszahlung DATE,
  betrag_tot_auszahlungen NUMBER(12,2),
  dat_letzte_zahlung DATE,
  b_bezug_stichtag NUMBER(1),
  betrag_zugesprochen NUMBER(12,2),
  FOREIGN KEY (sh_dossier_id) REFERENCES roh_sh_dossier (sh_dossier_id) ON DELETE CASCADE
);

CREATE TABLE roh_ue_person_bedarf (
  sh_dossier_id NUMBER(10) NOT NULL,
  version NUMBER(10) NOT NULL,
  ue_person_id NUMBER(10) NOT NULL,
  ins_dat DATE,
  betrag NUMBER(12,2),
  massnahme_grund_id NUMBER(10),
  b_in_abklaerung NUMBER(1),
  bedarfsart_id NUMBER(10),
  FOREIGN KEY (sh_dossier_id) REFERENCES roh_sh_dossier (sh_dossier_id) ON DELETE CASCADE
);

CREATE TABLE roh_ue_person_erwerbsit (
  sh_dossier_id NUMBER(10) NOT NULL,
  version NUMBER(10) NOT NULL,
  ue_person_id NUMBER(10) NOT NULL,
  ins_dat DATE,
  indx NUMBER(10),
  erwerbsituation_id NUMBER(10) NOT NULL,
  FOREIGN KEY (sh_dossier_id) REFERENCES roh_sh_dossier (sh_dossier_id) ON DELETE CASCADE
);

CREATE TABLE roh_ue_person_einkommen (
  sh_dossier_id NUMBER(10) NOT NULL,
  version NUMBER(10) NOT NULL,
  ue_person_id NUMBER(10) NOT NULL,
  ins_dat DATE,
  betrag NUMBER(12,2),
  b_in_abklaerung NUMBER(1),
  einkommensart_id NUMBER(10),
  FOREIGN KEY (sh_dossier_id) REFERENCES roh_sh_dossier (sh_dossier_id) ON DELETE CASCADE
);

CREATE TABLE roh_hh_person (
  sh_dossier_id NUMBER(10) NOT NULL,
  version NUMBER(10) NOT NULL,
  hh_person_id NUMBER(10) NOT NULL,
  b_plausiproblem NUMBER(1),
  ins_dat DATE,
  ahv_nr8 VARCHAR2(64),
  ahv_nr3 VARCHAR2(64),
  person_fremd_id VARCHAR2(100),
  versichertennummer VARCHAR2(64),
  verwandtschaftsgrad_id NUMBER(10),
  b_separate_unterstuetzung NUMBER(1),
  FOREIGN KEY (sh_dossier_id) REFERENCES roh_sh_dossier (sh_dossier_id) ON DELETE CASCADE
);
-- Productive and secured dossiers have the columns of the raw dossiers
CREATE TABLE sh_dossier LIKE roh_sh_dossier;
CREATE TABLE sec_sh_dossier LIKE roh_sh_dossier;

-- Dossiers set aside with the reason (grund_id, grund)
CREATE TABLE soz_traeger_nicht_exp_dossiers (
  sh_dossier_id NUMBER(10) NOT NULL,
  soz_traeger_lieferung_id NUMBER(10),
  soz_traeger_datenimport_id NUMBER(10),
  standort_id NUMBER(10),
  gemeinde_id NUMBER(10) NOT NULL,
  sozialleistungstraeger_id NUMBER(10) NOT NULL,
  sh_leistungstyp_id NUMBER(10) NOT NULL,
  jahr NUMBER(10) NOT NULL,
  b_neubezuegerrecord NUMBER(10) NOT NULL,
  dossiernummer NUMBER(10) NOT NULL,
  sh_fremd_id VARCHAR2(100),
  grund_id NUMBER(10) NOT NULL,
  grund VARCHAR2(200),
  ins_dat DATE
);

-- Follow-up processing of an import run: stores the plausi version and language on the run's
-- data imports and moves them on from phase 1 (import finished) to phase 2.
DELIMITER //
CREATE PROCEDURE process_all_importlauf(p_importlauf_id IN NUMBER, p_plausi_version IN NUMBER, p_sprache_id IN NUMBER) AS
BEGIN
  UPDATE soz_leistungstraeger_datenimport
     SET plausi_version = p_plausi_version, sprache_id = p_sprache_id, aufbereitungsphase_id = 2
   WHERE importlauf_id = p_importlauf_id AND aufbereitungsphase_id = 1;
END;
//
DELIMITER ;
