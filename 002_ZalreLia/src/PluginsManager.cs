// Stand-in for the publisher's plug-in manager and its servers (analytics, game balancing, pricing
// tool, push, IAP verification). There is no plug-in prefab here, so the plug-ins start at their
// first use, with this game's entry of ProjectManager (ProjectNames.UZF); the flags it sets decide
// which plug-ins run, and a disabled one does nothing. Nothing goes over the network and no address
// set by ProjectManager is ever contacted: analytics events go to the log, and the game-balancing
// files and variables, the pricing-tool items and the store web's product list (handed to the game
// as the plug-ins start) are read from the Resources folder copied beside the program.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using obvivio;
using ZalreLia.PricingTool;

namespace ZalreLia
{
    /// <summary>
    /// Entry point of the publisher's plug-ins: which ones run and the game's calls to them.
    /// </summary>
    public class PluginsManager
    {
        #region class_members
        private const string GAME_VARIABLES_FILE = "PluginData/GameVariables.csv";
        private const string PRICING_TOOL_FILE = "PluginData/PricingTool.csv";
        private const string STORE_PRODUCTS_FILE = "PluginData/StoreProducts.csv";
        private const string DEFAULT_VARIABLE_VALUE = "0";
        private const char COMMENT_MARK = '#';

        private static PluginsManager m_instance;

        public bool isAnalyticsEnabled;
        public bool isPricingPluginEnabled;
        public bool isIAPVerificationEnabled;
        public bool isGameBalancingPluginEnabled;
        public bool isPushNotificationEnabled;
        public bool isInboxSystemEnabled;

        public string gameIdAndroid;
        public string gameIdIOS;
        public string gameIdAmazon;

        public string rgaCheckUrl;
        public string pricingToolUrl;
        public string gameVariableApiUrl;
        public string iapVerificationUrl;
        public string androidProjectId;
        public string pushNotificationUrl;
        public string inboxSystemUrl;

        private Dictionary<string, string> m_gameVariables;
        private ItemCollection m_pricingItems;
        #endregion

        #region class_properties
        /// <summary>
        /// The plug-ins, started on first use with this game's project entry.
        /// </summary>
        private static PluginsManager Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new PluginsManager();
                    ProjectManager.InitilizePlugins(m_instance, ProjectNames.UZF);
                    GalneLin.GameManager.Instance.GetStoreProductList = LoadStoreProducts();
                }
                return m_instance;
            }
        }

        /// <summary>
        /// The data root: the Resources folder copied beside the program.
        /// </summary>
        private static string DataRoot
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }
        #endregion

        private PluginsManager()
        {
        }

        #region ANALYTICS
        /// <summary>
        /// Reports one event with its value and, for spending events, the currency id, amount and
        /// balance. The event goes to the log.
        /// </summary>
        public static void SendAnalyticsEvent(string a_eventName, string a_eventValue, string a_currencyId = "", string a_currencyValue = "", string a_currencyBalance = "")
        {
            if (!Instance.isAnalyticsEnabled)
            {
                return;
            }

            string message = "Analytics : " + a_eventName + " = " + a_eventValue;
            if (a_currencyId != string.Empty)
            {
                message += " [currency " + a_currencyId + " : " + a_currencyValue + ", balance " + a_currencyBalance + "]";
            }
            Debug.Log(message);
        }
        #endregion

        #region GAME_BALANCING
        /// <summary>
        /// The text of a game data file (path with its extension), or "" when there is no such file
        /// or the game-balancing plug-in is off.
        /// </summary>
        public static string GetFileData(string a_pathWithExtension)
        {
            if (!Instance.isGameBalancingPluginEnabled)
            {
                return string.Empty;
            }

            string path = Path.Combine(DataRoot, a_pathWithExtension);
            if (!File.Exists(path))
            {
                Debug.LogError("PluginsManager : no game data file " + a_pathWithExtension);
                return string.Empty;
            }
            return File.ReadAllText(path);
        }

        /// <summary>
        /// The value of a game variable, or "0" when there is no such variable or the game-balancing
        /// plug-in is off.
        /// </summary>
        public static string GetVariableValue(string a_variableName)
        {
            PluginsManager plugins = Instance;
            if (!plugins.isGameBalancingPluginEnabled)
            {
                return DEFAULT_VARIABLE_VALUE;
            }

            if (plugins.m_gameVariables == null)
            {
                plugins.m_gameVariables = LoadGameVariables();
            }

            string value;
            return plugins.m_gameVariables.TryGetValue(a_variableName, out value) ? value : DEFAULT_VARIABLE_VALUE;
        }
        #endregion

        #region PRICING_TOOL
        /// <summary>
        /// Every pricing-tool product; none when the pricing plug-in is off.
        /// </summary>
        public static ItemCollection GetAllPricingToolItems()
        {
            PluginsManager plugins = Instance;
            if (!plugins.isPricingPluginEnabled)
            {
                return new ItemCollection(new Dictionary<string, Item>());
            }

            if (plugins.m_pricingItems == null)
            {
                plugins.m_pricingItems = LoadPricingItems();
            }
            return plugins.m_pricingItems;
        }
        #endregion

        #region DATA_FILES
        /// <summary>
        /// "name,value" rows; '#' starts a comment row.
        /// </summary>
        private static Dictionary<string, string> LoadGameVariables()
        {
            Dictionary<string, string> variables = new Dictionary<string, string>();
            foreach (string[] fields in ReadRows(GAME_VARIABLES_FILE))
            {
                if (fields.Length >= 2)
                {
                    variables[fields[0]] = fields[1];
                }
            }
            return variables;
        }

        /// <summary>
        /// Rows of "id,Category,Price1,Price2,Discount,IsOnDiscount,IsOnSale,IsHotSelling,Extra_1,
        /// Extra_3"; '#' starts a comment row.
        /// </summary>
        private static ItemCollection LoadPricingItems()
        {
            Dictionary<string, Item> items = new Dictionary<string, Item>();
            foreach (string[] f in ReadRows(PRICING_TOOL_FILE))
            {
                if (f.Length < 10)
                {
                    continue;
                }
                items[f[0]] = new Item(f[1],
                    float.Parse(f[2], CultureInfo.InvariantCulture), float.Parse(f[3], CultureInfo.InvariantCulture),
                    f[4], bool.Parse(f[5]), bool.Parse(f[6]), bool.Parse(f[7]), f[8], f[9]);
            }
            return new ItemCollection(items);
        }

        /// <summary>
        /// The store web's products: rows of "id,Category,ProductType,eCurrencyType,FreeIAPType,
        /// sprite". Titles and prices come from billing, quantities and offers from the pricing
        /// tool.
        /// </summary>
        private static List<UFZStroeProduct> LoadStoreProducts()
        {
            List<UFZStroeProduct> products = new List<UFZStroeProduct>();
            foreach (string[] f in ReadRows(STORE_PRODUCTS_FILE))
            {
                UFZStroeProduct product = new UFZStroeProduct();
                product.productID = f[0];
                product.m_Category = (Category)Enum.Parse(typeof(Category), f[1]);
                product.m_productType = (ProductType)Enum.Parse(typeof(ProductType), f[2]);
                product.m_eCurrencyType = (GalneLin.eCurrencyType)Enum.Parse(typeof(GalneLin.eCurrencyType), f[3]);
                product.m_freeIapTYpe = (FreeIAPType)Enum.Parse(typeof(FreeIAPType), f[4]);
                product.m_spriteName = f[5];
                products.Add(product);
            }
            return products;
        }

        /// <summary>
        /// The comma-separated rows of a data file, trimmed, without blank and comment rows; none
        /// when the file is missing.
        /// </summary>
        private static List<string[]> ReadRows(string a_pathWithExtension)
        {
            List<string[]> rows = new List<string[]>();
            string path = Path.Combine(DataRoot, a_pathWithExtension);
            if (!File.Exists(path))
            {
                Debug.LogError("PluginsManager : no plug-in data file " + a_pathWithExtension);
                return rows;
            }

            foreach (string line in File.ReadAllLines(path))
            {
                string row = line.Trim();
                if (row.Length == 0 || row[0] == COMMENT_MARK)
                {
                    continue;
                }
                string[] fields = row.Split(',');
                for (int i = 0; i < fields.Length; i++)
                {
                    fields[i] = fields[i].Trim();
                }
                rows.Add(fields);
            }
            return rows;
        }
        #endregion
    }
}
