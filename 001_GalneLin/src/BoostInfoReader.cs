/*
 * Parses the boost configuration text held in FileData into two dictionaries keyed by boost string
 * ID. Each row becomes a concrete boost subclass, with its parameters, costs, XP, icon and text
 * keys filled in. GetAllBoosts puts SPECIAL_BOOST rows in index 0 and all other rows in index 1,
 * the layout BoostManager.InitializeAIBoosts stores directly. The constructor only forwards file
 * location and parser settings to TextReaderBase, so FileData must already hold the text when
 * GetAllBoosts runs.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BoostInfoReader : TextReaderBase
{
    enum eBoostType
    {
        NORMAL,
        SPECIAL
    }
    /// <summary>
    /// Zero-based positions of fields in a comma-split row; positions 1 and 3 are never read, so
    /// they may hold anything that contains no comma.
    /// </summary>
    public enum BoostFileColumnID
    {
        BOOST_STRING_COL = 0,
        PARAM1_VALUE_COL = 2,
        PARAM2_VALUE_COL = 4,
        GOLD_COST_COL = 5,
        SILVER_COST_COL = 6,
        XP_ON_PURCHASE = 7,
        ICON_NAME_COL = 8,
        TEXT_KEY_ID = 9,
        INFO_KEY_ID = 10
    }

    public BoostInfoReader(string a_filePath, string a_fileName, eFileExtension a_fileExt, GalneLin.eParserType a_parserType, bool a_shouldCheckResource) :
        base(a_filePath, a_fileName, a_fileExt, a_parserType, a_shouldCheckResource)
    {
    }
    ~BoostInfoReader()
    {
    }

    public Dictionary<string, BoostBase>[] GetAllBoosts()
    {
        // Both slots are created before the loop, so a file made only of # lines still returns two
        // empty dictionaries rather than null entries.
        Dictionary<string, BoostBase>[] outCollection = new Dictionary<string, BoostBase>[2];
        // Trimming first drops leading and trailing blank lines; a carriage return left by Windows
        // line endings stays on each row until the per-field Trim removes it from the last column.
        string[] BoostDataCSV = FileData.Trim().Split('\n');
        outCollection[0] = new Dictionary<string, BoostBase>();
        outCollection[1] = new Dictionary<string, BoostBase>();

        for (int i = 0; i < BoostDataCSV.Length; i++)
        {
            // Only lines starting with # are skipped; every other line, a blank one included,
            // needs at least 11 comma-separated fields or the column indexing below throws.
            if (BoostDataCSV[i].StartsWith("#"))
            {
                continue;
            }
            string[] boostDataRow = BoostDataCSV[i].Split(',');
            string strBoostString = boostDataRow[(int)BoostFileColumnID.BOOST_STRING_COL].Trim();
            // Kept for an unrecognised boost string: it still gets the cost and text columns and
            // goes into slot 1, since only SPECIAL_BOOST changes nBoostType to 0.
            BoostBase newBoost = new BoostBase("NULL");
            int nBoostType = 1;

            switch (strBoostString)
            {
                case "SPECIAL_BOOST":
                    {
                        nBoostType = 0;
                        // PARAM1 becomes BoostPercent and PARAM2 becomes GuageRefillTimer, parsed
                        // with the invariant culture so a value such as 1.5 reads the same on any
                        // device locale.
                        newBoost = new SpecialBoost("SPECIAL_BOOST");
                        ((SpecialBoost)newBoost).BoostPercent = System.Convert.ToSingle(boostDataRow[(int)BoostFileColumnID.PARAM1_VALUE_COL].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                        ((SpecialBoost)newBoost).GuageRefillTimer = System.Convert.ToSingle(boostDataRow[(int)BoostFileColumnID.PARAM2_VALUE_COL].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    }
                case "INVINCIBILITY":
                    {
                        newBoost = new InvincibilityBoost("INVINCIBILITY");
                        ((InvincibilityBoost)newBoost).InvincibilityTimerSecs = System.Convert.ToSingle(boostDataRow[(int)BoostFileColumnID.PARAM1_VALUE_COL].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                        ((InvincibilityBoost)newBoost).InvincibilityMultiplier = System.Convert.ToSingle(boostDataRow[(int)BoostFileColumnID.PARAM2_VALUE_COL].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    }
                case "HEALTH_REFILL":
                    {
                        newBoost = new HealthRefillBoost("HEALTH_REFILL");
                        ((HealthRefillBoost)newBoost).HealthRefillPercent = System.Convert.ToSingle(boostDataRow[(int)BoostFileColumnID.PARAM1_VALUE_COL].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                        ((HealthRefillBoost)newBoost).HealthRefillTimer = System.Convert.ToSingle(boostDataRow[(int)BoostFileColumnID.PARAM2_VALUE_COL].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    }
                case "DOUBLE_DAMAGE":
                    {
                        // Example: fields 2 and 4 holding 10 and 2 give a 10-second timer and a 2x
                        // multiplier, replacing the class default of 2.
                        newBoost = new DoubleDamageBoost("DOUBLE_DAMAGE");
                        ((DoubleDamageBoost)newBoost).DamageTimerSecs = System.Convert.ToSingle(boostDataRow[(int)BoostFileColumnID.PARAM1_VALUE_COL].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                        ((DoubleDamageBoost)newBoost).DamageMultiplier = System.Convert.ToSingle(boostDataRow[(int)BoostFileColumnID.PARAM2_VALUE_COL].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    }
                case "REFLEXES":
                    {
                        newBoost = new ReflexesBoost("REFLEXES");
                        ((ReflexesBoost)newBoost).QTEAdditionalTime = System.Convert.ToSingle(boostDataRow[(int)BoostFileColumnID.PARAM1_VALUE_COL].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    }
                case "ORGAN_DONAR":
                    {
                        newBoost = new OrganDonarBoost("ORGAN_DONAR");
                        ((OrganDonarBoost)newBoost).OrganDonarDurationSecs = System.Convert.ToSingle(boostDataRow[(int)BoostFileColumnID.PARAM1_VALUE_COL].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    }
            }
            // Cost and XP columns go through Convert.ToInt32 with the current culture and must be
            // plain integers; the casts wrap coin values in the ObscuredInt type that Cost uses.
            newBoost.Cost.GoldCoins = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)System.Convert.ToInt32(boostDataRow[(int)BoostFileColumnID.GOLD_COST_COL].Trim());
            newBoost.Cost.SilverCoins = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)System.Convert.ToInt32(boostDataRow[(int)BoostFileColumnID.SILVER_COST_COL].Trim());
            newBoost.XPOnPurchase = System.Convert.ToInt32(boostDataRow[(int)BoostFileColumnID.XP_ON_PURCHASE].Trim());
            newBoost.BoostIconName = System.Convert.ToString(boostDataRow[(int)BoostFileColumnID.ICON_NAME_COL].Trim());
            newBoost.TextKeyID = System.Convert.ToString(boostDataRow[(int)BoostFileColumnID.TEXT_KEY_ID].Trim());
            newBoost.InfoKeyID = System.Convert.ToString(boostDataRow[(int)BoostFileColumnID.INFO_KEY_ID].Trim());

            // Dictionary.Add throws on a repeated key, so two rows that yield the same
            // BoostStringID stop the whole parse.
            outCollection[nBoostType].Add(newBoost.BoostStringID, newBoost);
        }
        return outCollection;
    }
}
