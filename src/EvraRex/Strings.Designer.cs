namespace EvraRex {
    /// <summary>
    ///   Třída zdrojů pro vyhledávání lokalizovaných řetězců atp.
    /// </summary>
    // Tato třída byla automaticky generována programem StronglyTypedResourceBuilder
    // s využitím nástroje, například ResGen nebo Visual Studio.
    // Chcete-li přidat nebo odebrat člen, upravte soubor .ResX a znovu spusťte nástroj ResGen
    // s přepínačem /str nebo postavte svůj projekt VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Vrací instanci ResourceManager použitou touto třídou.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("EvraRex.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Přepíše vlastnost CurrentUICulture aktuálního vlákna pro všechna
        ///   vyhledávání prostředků pomocí této třídy zdrojů silného typu.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Adresář_k_exportu_zdrojových_textů {
            get {
                return ResourceManager.GetString("Adresář_k_exportu_zdrojových_textů", resourceCulture);
            }
        }
        
        internal static string Chyba_komunikace {
            get {
                return ResourceManager.GetString("Chyba_komunikace", resourceCulture);
            }
        }
        
        internal static string Chyba_komunikace_při_downloadu {
            get {
                return ResourceManager.GetString("Chyba_komunikace_při_downloadu", resourceCulture);
            }
        }
        
        internal static string Chyba_ukládání_zdrojových_souborů {
            get {
                return ResourceManager.GetString("Chyba_ukládání_zdrojových_souborů", resourceCulture);
            }
        }
        
        internal static string Čtení_zdrojových_souborů {
            get {
                return ResourceManager.GetString("Čtení_zdrojových_souborů", resourceCulture);
            }
        }
        
        internal static string Čtení_zdrojových_souborů_ze_stanice {
            get {
                return ResourceManager.GetString("Čtení_zdrojových_souborů_ze_stanice", resourceCulture);
            }
        }
        
        internal static string Download_Nedaří_se_zapsat {
            get {
                return ResourceManager.GetString("Download_Nedaří_se_zapsat", resourceCulture);
            }
        }
        
        internal static string Duplicitní_záznam_v_ABSu {
            get {
                return ResourceManager.GetString("Duplicitní_záznam_v_ABSu", resourceCulture);
            }
        }
        
        internal static string GetSourceCode_Nedaří_se_číst {
            get {
                return ResourceManager.GetString("GetSourceCode_Nedaří_se_číst", resourceCulture);
            }
        }
        
        internal static string Je_nutná_kopie_do_RAM {
            get {
                return ResourceManager.GetString("Je_nutná_kopie_do_RAM", resourceCulture);
            }
        }
        
        internal static string Je_nutno_vymazat_FLASH {
            get {
                return ResourceManager.GetString("Je_nutno_vymazat_FLASH", resourceCulture);
            }
        }
        
        internal static string Je_potřeba_heslo_k_rozkódování {
            get {
                return ResourceManager.GetString("Je_potřeba_heslo_k_rozkódování", resourceCulture);
            }
        }
        
        internal static string Kontrola_nepodporovaných_modulů {
            get {
                return ResourceManager.GetString("Kontrola_nepodporovaných_modulů", resourceCulture);
            }
        }
        
        internal static string Kontrola_verze_NOSu {
            get {
                return ResourceManager.GetString("Kontrola_verze_NOSu", resourceCulture);
            }
        }
        
        internal static string Maže_se_paměť_FLASH {
            get {
                return ResourceManager.GetString("Maže_se_paměť_FLASH", resourceCulture);
            }
        }
        
        internal static string Modul_není_podporován {
            get {
                return ResourceManager.GetString("Modul_není_podporován", resourceCulture);
            }
        }
        
        internal static string Msg_error_code {
            get {
                return ResourceManager.GetString("Msg_error_code", resourceCulture);
            }
        }
        
        internal static string Msg_error_no_active_adapter {
            get {
                return ResourceManager.GetString("Msg_error_no_active_adapter", resourceCulture);
            }
        }
        
        internal static string Msg_error_settings {
            get {
                return ResourceManager.GetString("Msg_error_settings", resourceCulture);
            }
        }
        
        internal static string Msg_error_timeout {
            get {
                return ResourceManager.GetString("Msg_error_timeout", resourceCulture);
            }
        }
        
        internal static string Msg_error_unknown_frame {
            get {
                return ResourceManager.GetString("Msg_error_unknown_frame", resourceCulture);
            }
        }
        
        internal static string Msg_mask {
            get {
                return ResourceManager.GetString("Msg_mask", resourceCulture);
            }
        }
        
        internal static string Msg_no_net {
            get {
                return ResourceManager.GetString("Msg_no_net", resourceCulture);
            }
        }
        
        internal static string Msg_permission {
            get {
                return ResourceManager.GetString("Msg_permission", resourceCulture);
            }
        }
        
        internal static string Msg_restart {
            get {
                return ResourceManager.GetString("Msg_restart", resourceCulture);
            }
        }
        
        internal static string Msg_serial_number {
            get {
                return ResourceManager.GetString("Msg_serial_number", resourceCulture);
            }
        }
        
        internal static string Msg_wifi_active {
            get {
                return ResourceManager.GetString("Msg_wifi_active", resourceCulture);
            }
        }
        
        internal static string Nahrávání_programu_do_stanice {
            get {
                return ResourceManager.GetString("Nahrávání_programu_do_stanice", resourceCulture);
            }
        }
        
        internal static string Nahrávání_souboru_do_stanice {
            get {
                return ResourceManager.GetString("Nahrávání_souboru_do_stanice", resourceCulture);
            }
        }
        
        internal static string Nahravate_program_do_stanice {
            get {
                return ResourceManager.GetString("Nahravate_program_do_stanice", resourceCulture);
            }
        }
        
        internal static string Nastaven_přenos_zdrojových_kódů {
            get {
                return ResourceManager.GetString("Nastaven_přenos_zdrojových_kódů", resourceCulture);
            }
        }
        
        internal static string Nebyl_zadán_komunikační_objekt {
            get {
                return ResourceManager.GetString("Nebyl_zadán_komunikační_objekt", resourceCulture);
            }
        }
        
        internal static string Nejde_nahrát_do_FLASH {
            get {
                return ResourceManager.GetString("Nejde_nahrát_do_FLASH", resourceCulture);
            }
        }
        
        internal static string Některé_soubory_při_exportu_budou_přepsány {
            get {
                return ResourceManager.GetString("Některé_soubory_při_exportu_budou_přepsány", resourceCulture);
            }
        }
        
        internal static string Nelze_načíst_všechny_parametry_z_ABS {
            get {
                return ResourceManager.GetString("Nelze_načíst_všechny_parametry_z_ABS", resourceCulture);
            }
        }
        
        internal static string Nelze_nahrát_do_FLASH_DIP {
            get {
                return ResourceManager.GetString("Nelze_nahrát_do_FLASH_DIP", resourceCulture);
            }
        }
        
        internal static string Nelze_nahrát_do_FLASH_nastartováno_RAM {
            get {
                return ResourceManager.GetString("Nelze_nahrát_do_FLASH_nastartováno_RAM", resourceCulture);
            }
        }
        
        internal static string Nelze_nahrát_do_RAM_HW_neumožňuje {
            get {
                return ResourceManager.GetString("Nelze_nahrát_do_RAM_HW_neumožňuje", resourceCulture);
            }
        }
        
        internal static string Nelze_spustit_běh_z_RAM_DIP {
            get {
                return ResourceManager.GetString("Nelze_spustit_běh_z_RAM_DIP", resourceCulture);
            }
        }
        
        internal static string Není_dostatek_místa_pro_zdrojový_kód {
            get {
                return ResourceManager.GetString("Není_dostatek_místa_pro_zdrojový_kód", resourceCulture);
            }
        }
        
        internal static string Nepodařilo_se_zapsat_všechna_data {
            get {
                return ResourceManager.GetString("Nepodařilo_se_zapsat_všechna_data", resourceCulture);
            }
        }
        
        internal static string Neznámá_chyba_kód {
            get {
                return ResourceManager.GetString("Neznámá_chyba_kód", resourceCulture);
            }
        }
        
        internal static string Obsazení_paměti_pro_zdrojový_kód {
            get {
                return ResourceManager.GetString("Obsazení_paměti_pro_zdrojový_kód", resourceCulture);
            }
        }
        
        internal static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        internal static string Operace_dokončena_bez_chyb {
            get {
                return ResourceManager.GetString("Operace_dokončena_bez_chyb", resourceCulture);
            }
        }
        
        internal static string Operace_skončila_s_chybou {
            get {
                return ResourceManager.GetString("Operace_skončila_s_chybou", resourceCulture);
            }
        }
        
        internal static string Přenos_souboru_zahájen {
            get {
                return ResourceManager.GetString("Přenos_souboru_zahájen", resourceCulture);
            }
        }
        
        internal static string Přerušeno_uživatelem {
            get {
                return ResourceManager.GetString("Přerušeno_uživatelem", resourceCulture);
            }
        }
        
        internal static string Příliš_nízká_verze_aplikace {
            get {
                return ResourceManager.GetString("Příliš_nízká_verze_aplikace", resourceCulture);
            }
        }
        
        internal static string Příliš_nízká_verze_NOSu {
            get {
                return ResourceManager.GetString("Příliš_nízká_verze_NOSu", resourceCulture);
            }
        }
        
        internal static string Příliš_nízké_dno_paměti_FLASH {
            get {
                return ResourceManager.GetString("Příliš_nízké_dno_paměti_FLASH", resourceCulture);
            }
        }
        
        internal static string Příliš_vysoká_verze_NOSu {
            get {
                return ResourceManager.GetString("Příliš_vysoká_verze_NOSu", resourceCulture);
            }
        }
        
        internal static string Příliš_vysoký_strop_paměti_FLASH {
            get {
                return ResourceManager.GetString("Příliš_vysoký_strop_paměti_FLASH", resourceCulture);
            }
        }
        
        internal static string Pro_zdrojový_kód_je_potřeba {
            get {
                return ResourceManager.GetString("Pro_zdrojový_kód_je_potřeba", resourceCulture);
            }
        }
        
        internal static string Reset_aplikace {
            get {
                return ResourceManager.GetString("Reset_aplikace", resourceCulture);
            }
        }
        
        internal static string Špatná_verze_NOSu {
            get {
                return ResourceManager.GetString("Špatná_verze_NOSu", resourceCulture);
            }
        }
        
        internal static string Špatné_heslo_ke_zdrojovým_souborům {
            get {
                return ResourceManager.GetString("Špatné_heslo_ke_zdrojovým_souborům", resourceCulture);
            }
        }
        
        internal static string Stanice_dlouhodobě_neodpovídá {
            get {
                return ResourceManager.GetString("Stanice_dlouhodobě_neodpovídá", resourceCulture);
            }
        }
        
        internal static string Upozornění {
            get {
                return ResourceManager.GetString("Upozornění", resourceCulture);
            }
        }
        
        internal static string Uživatel_nepotvrdil_omezení_downloadu {
            get {
                return ResourceManager.GetString("Uživatel_nepotvrdil_omezení_downloadu", resourceCulture);
            }
        }
        
        internal static string Uživatel_nepotvrdil_uložení {
            get {
                return ResourceManager.GetString("Uživatel_nepotvrdil_uložení", resourceCulture);
            }
        }
        
        internal static string V_řídicím_systému_nejsou_zdrojové_kódy {
            get {
                return ResourceManager.GetString("V_řídicím_systému_nejsou_zdrojové_kódy", resourceCulture);
            }
        }
        
        internal static string Ve_stanici_je_mladší_verze_NOSu {
            get {
                return ResourceManager.GetString("Ve_stanici_je_mladší_verze_NOSu", resourceCulture);
            }
        }
        
        internal static string Ve_stanici_je_stará_verze_NOSu_nepodporující_zdroj {
            get {
                return ResourceManager.GetString("Ve_stanici_je_stará_verze_NOSu_nepodporující_zdroj", resourceCulture);
            }
        }
        
        internal static string Ve_stanici_je_starší_verze_NOSu {
            get {
                return ResourceManager.GetString("Ve_stanici_je_starší_verze_NOSu", resourceCulture);
            }
        }
        
        internal static string Verze_NOS_Aplikace {
            get {
                return ResourceManager.GetString("Verze_NOS_Aplikace", resourceCulture);
            }
        }
        
        internal static string Zahájen_přenos_dat {
            get {
                return ResourceManager.GetString("Zahájen_přenos_dat", resourceCulture);
            }
        }
        
        internal static string Zápis_skončil_fatální_chybou {
            get {
                return ResourceManager.GetString("Zápis_skončil_fatální_chybou", resourceCulture);
            }
        }
        
        internal static string Zdrojové_soubory_mají_špatnou_strukturu {
            get {
                return ResourceManager.GetString("Zdrojové_soubory_mají_špatnou_strukturu", resourceCulture);
            }
        }
        
        internal static string Zvolte_adresář_umístění_zdrojových_souborů {
            get {
                return ResourceManager.GetString("Zvolte_adresář_umístění_zdrojových_souborů", resourceCulture);
            }
        }
    }
}
