/*
 * Loads a fixed set of 36 data tables by name into static containers. The constructor registers
 * the table names, and Load walks that list in order. For each name, LoadAssetComplete builds a
 * URL from the path, the name and the suffix, reads it through the DataFileLoader singleton and
 * passes the result to the matching container's ReadBuff. The containers are public static fields,
 * so every SrcFactory instance feeds the same objects, and calling Load again hands new data to
 * those same containers.
 */
using UnityEngine;
using System.Collections.Generic;

public class SrcFactory : Singleton<SrcFactory>
{
    /// <summary>
    /// The order of these names is the order Load reads the tables in. Dispatch in
    /// LoadAssetComplete is by name, so the order of the switch cases does not have to match.
    /// </summary>
    public SrcFactory()
    {
        // Adding a table takes three matching edits: a name here, a case in LoadAssetComplete and
        // a static container field. A name with no case is passed over without loading anything.
        loadFileName.Add("t_active");
        loadFileName.Add("t_arenaRank");
        loadFileName.Add("t_cardshop");
        loadFileName.Add("t_cardshow");
        loadFileName.Add("t_exp");
        loadFileName.Add("t_function");
        loadFileName.Add("t_gemStore");
        loadFileName.Add("t_gifts");
        loadFileName.Add("t_head");
        loadFileName.Add("t_integral");
        // t_boxcost is registered after t_integral, while its switch case sits after t_funMatch;
        // only the name has to match.
        loadFileName.Add("t_boxcost");
        loadFileName.Add("t_library");
        loadFileName.Add("t_lotter");
        loadFileName.Add("t_lvgift");
        loadFileName.Add("t_mall");
        loadFileName.Add("t_name");
        loadFileName.Add("t_refresh");
        loadFileName.Add("t_signin");
        loadFileName.Add("t_specialcard");
        loadFileName.Add("t_task");
        loadFileName.Add("t_taskreward");
        loadFileName.Add("t_toolsbuf");
        loadFileName.Add("t_battle");
        loadFileName.Add("t_pve");
        loadFileName.Add("t_funMatch");
        loadFileName.Add("t_guide");
        loadFileName.Add("t_guideStage");
        loadFileName.Add("t_npcdialog");
        loadFileName.Add("t_flag");
        loadFileName.Add("t_cardDateRate");
        loadFileName.Add("t_sensitiveWords");
        loadFileName.Add("t_emailUI");
        loadFileName.Add("t_cardaction");
        loadFileName.Add("t_ocean");
        loadFileName.Add("t_oceanlibrary");
        loadFileName.Add("t_energy");

    }

    /// <summary>
    /// As an instance field initialiser, this runs before the constructor body, so the Add calls
    /// above always find a ready list.
    /// </summary>
    private List<string> loadFileName = new List<string>();

    /// <summary>
    /// Loads the tables one at a time in list order, with no error handling here. An exception from
    /// one table stops the tables after it.
    /// </summary>
    public void Load(string path, string suffix = "")
    {
        // Each call joins the name by plain string concatenation, so path must carry its own
        // trailing separator. For example, path "Data/" and suffix ".bytes" give
        // "Data/t_exp.bytes".
        for (int i = 0; i < loadFileName.Count; i++)
        {
            LoadAssetComplete(path, loadFileName[i], suffix);
        }
    }

    /// <summary>
    /// Public, so a single table can be reloaded by name. A name that matches no case does nothing,
    /// and no file is read.
    /// </summary>
    public void LoadAssetComplete(string path, string assName, string suffix)
    {
        // The URL is built before the switch, even for a name that matches no case.
        string url = path + assName + suffix;
        // Each case does the same two steps: it loads the URL through the DataFileLoader
        // singleton, then hands the result to the container named after the table. What happens
        // for a missing file depends on those two classes.
        switch (assName)
        {
            case "t_active":
                // The loaded value goes straight to ReadBuff with no null check here.
                t_activeContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_arenaRank":
                t_arenaRankContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_cardshop":
                t_cardshopContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_cardshow":
                t_cardshowContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_exp":
                t_expContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_function":
                t_functionContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_gemStore":
                t_gemStoreContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_gifts":
                t_giftsContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_head":
                t_headContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_integral":
                t_integralContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_library":
                t_libraryContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_lotter":
                t_lotterContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_lvgift":
                t_lvgiftContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_mall":
                t_mallContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_name":
                t_nameContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_refresh":
                t_refreshContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_signin":
                t_signinContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_specialcard":
                t_specialcardContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_task":
                t_taskContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_taskreward":
                t_taskrewardContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_toolsbuf":
                t_toolsbufContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_battle":
                t_battleContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_pve":
                t_pveContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_funMatch":
                t_funMatchContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            // Matched by name, so its position after t_funMatch differs from the constructor list
            // without effect.
            case "t_boxcost":
                t_boxcostContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_guide":
                t_guideContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_guideStage":
                t_guideStageContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_npcdialog":
                t_npcdialogContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_flag":
                t_flagContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_cardDateRate":
                t_cardDateRateContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_sensitiveWords":
                t_sensitiveWordsContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_emailUI":
                t_emailUIContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_cardaction":
                t_cardactionContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_ocean":
                t_oceanContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            case "t_oceanlibrary":
                t_oceanlibraryContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;
            // Last of the 36 cases, matching the last name the constructor registers.
            case "t_energy":
                t_energyContainer.ReadBuff(Singleton<DataFileLoader>.Instance.Load(url));
                break;

        }
    }

    /// <summary>
    /// Each container is created by a static initialiser, so it exists before any Load runs, and
    /// also when its table is never read or matches no name.
    /// </summary>
    public static T_activeContainer t_activeContainer = new T_activeContainer();
    public static T_arenaRankContainer t_arenaRankContainer = new T_arenaRankContainer();
    public static T_cardshopContainer t_cardshopContainer = new T_cardshopContainer();
    public static T_cardshowContainer t_cardshowContainer = new T_cardshowContainer();
    public static T_expContainer t_expContainer = new T_expContainer();
    public static T_functionContainer t_functionContainer = new T_functionContainer();
    public static T_gemStoreContainer t_gemStoreContainer = new T_gemStoreContainer();
    public static T_giftsContainer t_giftsContainer = new T_giftsContainer();
    public static T_headContainer t_headContainer = new T_headContainer();
    public static T_integralContainer t_integralContainer = new T_integralContainer();
    public static T_libraryContainer t_libraryContainer = new T_libraryContainer();
    public static T_lotterContainer t_lotterContainer = new T_lotterContainer();
    public static T_lvgiftContainer t_lvgiftContainer = new T_lvgiftContainer();
    public static T_mallContainer t_mallContainer = new T_mallContainer();
    public static T_nameContainer t_nameContainer = new T_nameContainer();
    public static T_refreshContainer t_refreshContainer = new T_refreshContainer();
    public static T_signinContainer t_signinContainer = new T_signinContainer();
    public static T_specialcardContainer t_specialcardContainer = new T_specialcardContainer();
    public static T_taskContainer t_taskContainer = new T_taskContainer();
    public static T_taskrewardContainer t_taskrewardContainer = new T_taskrewardContainer();
    public static T_toolsbufContainer t_toolsbufContainer = new T_toolsbufContainer();
    public static T_battleContainer t_battleContainer = new T_battleContainer();
    public static T_pveContainer t_pveContainer = new T_pveContainer();
    public static T_funMatchContainer t_funMatchContainer = new T_funMatchContainer();
    public static T_boxcostContainer t_boxcostContainer = new T_boxcostContainer();
    public static T_guideContainer t_guideContainer = new T_guideContainer();
    public static T_guideStageContainer t_guideStageContainer = new T_guideStageContainer();
    public static T_npcdialogContainer t_npcdialogContainer = new T_npcdialogContainer();
    public static T_flagContainer t_flagContainer = new T_flagContainer();
    public static T_cardDateRateContainer t_cardDateRateContainer = new T_cardDateRateContainer();
    public static T_sensitiveWordsContainer t_sensitiveWordsContainer = new T_sensitiveWordsContainer();
    public static T_emailUIContainer t_emailUIContainer = new T_emailUIContainer();
    public static T_cardactionContainer t_cardactionContainer = new T_cardactionContainer();
    public static T_oceanContainer t_oceanContainer = new T_oceanContainer();
    public static T_oceanlibraryContainer t_oceanlibraryContainer = new T_oceanlibraryContainer();
    /// <summary>
    /// The last of the 36 containers. Each one pairs with exactly one name and one case above.
    /// </summary>
    public static T_energyContainer t_energyContainer = new T_energyContainer();
}
