/*
 * Keeps process-wide in-memory caches that several callers share: item records fetched by id
 * through PIAAPI, two product lists from ProductDownloader (one loaded with the second argument
 * true, one with false), FamilyInfo records built from Revit family types, and CounterState
 * entries that map a type id to a dictionary. Each product list is downloaded only when it is
 * empty and is reused after that. Every product read sets LocalFolderBase again from Settings. The
 * Document-based product getters first record the document's design standard in DesignStandard.
 * ClearCache empties every collection, so the next read of each cache fetches again.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.Functions;
using PelteDex.RenraBex.Infrastructure.Logger;
using PelteDex.Classes.RevitExtensions;
using PelteDex.CommonFunctions;
using PelteDex.PluginSettings;
using PelteDex.PluginSettings.Core.Enums;
using TelnoBex.Classes;
using TelnoBex.PIAAPI;
using TelnoBex.PIAAPI.Classes.DataSource;
using Autodesk.Revit.DB;
using Settings = PelteDex.PluginSettings.Settings;

namespace PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache
{
    /// <summary>
    /// The class is static, so every field below holds one shared state for the whole process;
    /// nothing is scoped to a document.
    /// </summary>
    public static class SDCache
    {
        /// <summary>
        /// Written only by SyncDesignStandard; ClearCache leaves it as it is.
        /// </summary>
        public static DesignStandard? DesignStandard { get; set; }
        private static readonly ILogger Logger = new ProductSelectorLogger(typeof(SDCache));

        /// <summary>
        /// Keyed by item id; GetItemById stores only non-null items, while FetchMissingItems stores
        /// under each returned item's own Id.
        /// </summary>
        private static Dictionary<long, Item> _itemsCache = new();
        /// <summary>
        /// An empty list means "not loaded yet"; the loaders replace this field with a whole new
        /// list rather than filling it.
        /// </summary>
        private static BindingList<ProductNew> _productCacheTw = new();
        private static BindingList<ProductNew> _productCacheUs = new();
        /// <summary>
        /// BuildFamilyInfo appends without checking the family id, so building one family twice
        /// stores two entries, and GetFamilySymbols then returns its symbols twice.
        /// </summary>
        private static BindingList<FamilyInfo> _sdFamilyList = new();
        /// <summary>
        /// Each entry uses LastValue as the type id; AddEntry keeps at most one entry per type id.
        /// </summary>
        private static BindingList<CounterState> _sdFamilyAssetList = new();

        /// <summary>
        /// Because the product loaders test Count == 0, emptying the lists here makes the next
        /// product read download again.
        /// </summary>
        public static void ClearCache()
        {
            _itemsCache.Clear();
            _productCacheTw.Clear();
            _productCacheUs.Clear();
            _sdFamilyList.Clear();
            _sdFamilyAssetList.Clear();
        }

        /// <summary>
        /// types must hold at least one element, since First() throws InvalidOperationException on
        /// an empty list; each symbol yields one FamilyTypeInfo, in input order.
        /// </summary>
        internal static FamilyInfo BuildFamilyInfo(List<FamilySymbol> types, long familyId)
        {
            // 1. Создаем и настраиваем основную семью
            var familyToStore = new FamilyInfo();
            familyToStore.SetFamilyId(familyId);
            // The family name is taken from the first type's FamilyName.
            familyToStore.SetFamilyName(types.First().FamilyName);
            familyToStore.SetFamilySymbols(types);

            // 2. Обрабатываем каждый тип семьи
            foreach (FamilySymbol type in types)
            {
                // Создаем список типов, если его еще нет
                if (familyToStore.GetFamilyTypes() == null)
                {
                    // Runs only on the first pass, because later passes find the list created
                    // here.
                    familyToStore.SetFamilyTypes([]);
                }

                // Создаем и добавляем новый тип
                var typeToStore = new FamilyTypeInfo();
                typeToStore.SetTypeName(type.Name);
                familyToStore.GetFamilyTypes().Add(typeToStore);

                // 3. Проверяем параметры и добавляем соответствующие данные
                if (HelperFunctions.CheckForParameter("AxisCostCenterCode", type.ParametersMap))
                {
                    // Parameters map to slots as AxisCostCenterCode to third, Width1 to fourth,
                    // Height1 to first, Depth1 to second and Mounting_Height to fifth; a type
                    // without a parameter leaves that slot unset.
                    typeToStore.SetThirdAccessory(GetFamilyTypeParametersInfo(type, "AxisCostCenterCode"));
                }

                if (HelperFunctions.CheckForParameter("Width1", type.ParametersMap))
                {
                    typeToStore.SetFourthAccessory(GetFamilyTypeParametersInfo(type, "Width1"));
                }

                if (HelperFunctions.CheckForParameter("Height1", type.ParametersMap))
                {
                    typeToStore.SetFirstAccessory(GetFamilyTypeParametersInfo(type, "Height1"));
                }

                if (HelperFunctions.CheckForParameter("Depth1", type.ParametersMap))
                {
                    typeToStore.SetSecondAccessory(GetFamilyTypeParametersInfo(type, "Depth1"));
                }

                if (HelperFunctions.CheckForParameter("Mounting_Height", type.ParametersMap))
                {
                    typeToStore.SetFifthAccessory(GetFamilyTypeParametersInfo(type, "Mounting_Height"));
                }
            }

            // 4. Добавляем в кэш
            _sdFamilyList.Add(familyToStore);

            // The same object is now also in _sdFamilyList, so later changes to it show in
            // GetFamilies results.
            return familyToStore;
        }

        /// <summary>
        /// Resolves the element id stored in paramName into an accessory record. The family id and
        /// the type id are always those of the host. The nested type id is set only for a
        /// NestedFamilyTypeReference.
        /// </summary>
        private static FamilyTypeAccessoryInfo GetFamilyTypeParametersInfo(FamilySymbol symbol, string paramName)
        {
            // The caller checks the parameter exists first, but its value can still be an id that
            // GetElement cannot resolve; then type is null and the default branch is taken.
            var familyTypeId = symbol.LookupParameter(paramName).AsElementId();
            var type = symbol.Document.GetElement(familyTypeId);

            var familyName = "";
            var typeName = "";

            // A pattern switch on the runtime type: a nested type reference, a loaded
            // FamilySymbol, or anything else, null included.
            switch (type)
            {
                case NestedFamilyTypeReference nestedRef:
                {
                    familyName = nestedRef.FamilyName;
                    typeName = nestedRef.TypeName;
                    // A match here sets AccessoryId to 0 before any number check, so a family
                    // named Tray-Basket never goes through int.TryParse.
                    if ("Tray-Basket" == nestedRef.FamilyName ||
                        nestedRef.TypeName == "Tray-Basket::1.5\""
                       )
                    {
                        var trayInfo = new FamilyTypeAccessoryInfo();
                        trayInfo.SetAccessoryLabel(familyName);
                        trayInfo.SetAccessoryCode(typeName);
                        trayInfo.SetAccessoryId(0L);
                        trayInfo.SetFamilyId(symbol.Family.Id.GetValue());
                        trayInfo.SetTypeId(symbol.Id.GetValue());
                        trayInfo.SetNestedTypeId(nestedRef.Id.GetValue());
                        return trayInfo;
                    }
                    // The type name becomes the accessory id only when it is a whole int: "250"
                    // gives 250 and "-3" gives -3, while "250A" or a value beyond int range fails
                    // and takes the branch with id 0.
                    if (int.TryParse(typeName, out var number))
                    {
                        var numberInfo = new FamilyTypeAccessoryInfo();
                        numberInfo.SetAccessoryLabel(familyName);
                        numberInfo.SetAccessoryCode(typeName);
                        numberInfo.SetAccessoryId(number);
                        numberInfo.SetFamilyId(symbol.Family.Id.GetValue());
                        numberInfo.SetTypeId(symbol.Id.GetValue());
                        numberInfo.SetNestedTypeId(nestedRef.Id.GetValue());
                        return numberInfo;
                    }
                    else
                    {
                        var otherInfo = new FamilyTypeAccessoryInfo();
                        otherInfo.SetAccessoryLabel(familyName);
                        otherInfo.SetAccessoryCode(typeName);
                        otherInfo.SetAccessoryId(0L);
                        otherInfo.SetFamilyId(symbol.Family.Id.GetValue());
                        otherInfo.SetTypeId(symbol.Id.GetValue());
                        otherInfo.SetNestedTypeId(nestedRef.Id.GetValue());
                        return otherInfo;
                    }
                }
                // Same rules as the nested case, but no nested type id is set, so a consumer can
                // tell the two cases apart by whether that id was set.
                case FamilySymbol mainNestedFamilyType:
                {
                    familyName = mainNestedFamilyType.FamilyName;
                    typeName = mainNestedFamilyType.Name;

                    if (mainNestedFamilyType.FamilyName == "Tray-Basket" ||
                        mainNestedFamilyType.Name == "Tray-Basket::1.5\"")
                    {
                        var trayInfo = new FamilyTypeAccessoryInfo();
                        trayInfo.SetAccessoryLabel(familyName);
                        trayInfo.SetAccessoryCode(typeName);
                        trayInfo.SetAccessoryId(0L);
                        trayInfo.SetFamilyId(symbol.Family.Id.GetValue());
                        trayInfo.SetTypeId(symbol.Id.GetValue());
                        return trayInfo;
                    }

                    if (int.TryParse(typeName, out var number))
                    {
                        var numberInfo = new FamilyTypeAccessoryInfo();
                        numberInfo.SetAccessoryLabel(familyName);
                        numberInfo.SetAccessoryCode(typeName);
                        numberInfo.SetAccessoryId(number);
                        numberInfo.SetFamilyId(symbol.Family.Id.GetValue());
                        numberInfo.SetTypeId(symbol.Id.GetValue());
                        return numberInfo;
                    }
                    else
                    {
                        var otherInfo = new FamilyTypeAccessoryInfo();
                        otherInfo.SetAccessoryLabel(familyName);
                        otherInfo.SetAccessoryCode(typeName);
                        otherInfo.SetAccessoryId(0L);
                        otherInfo.SetFamilyId(symbol.Family.Id.GetValue());
                        otherInfo.SetTypeId(symbol.Id.GetValue());
                        return otherInfo;
                    }
                }
                // Covers an unresolved id and any other element kind: label and code are empty and
                // the id is 0, but the host family and type ids are still filled.
                default:
                {
                    var emptyInfo = new FamilyTypeAccessoryInfo();
                    emptyInfo.SetAccessoryLabel(string.Empty);
                    emptyInfo.SetAccessoryCode(string.Empty);
                    emptyInfo.SetAccessoryId(0L);
                    emptyInfo.SetFamilyId(symbol.Family.Id.GetValue());
                    emptyInfo.SetTypeId(symbol.Id.GetValue());
                    return emptyInfo;
                }
            }
        }


        /// <summary>
        /// A linear scan over all entries, comparing LastValue with typeId.
        /// </summary>
        internal static bool ContainsEntry(long typeId)
        {
            return _sdFamilyAssetList.Any(f => f.GetLastValue() == typeId);
        }

        /// <summary>
        /// The first call for a type id wins; later calls with the same id are ignored and do not
        /// replace the stored map.
        /// </summary>
        internal static void AddEntry(long typeId, Dictionary<int, long> assetTypeIds)
        {
            if (_sdFamilyAssetList.Any(f => f.GetLastValue() == typeId)) return;

            var typeToStore = new CounterState();
            typeToStore.SetLastValue(typeId);
            typeToStore.SetValueMap(assetTypeIds);
            _sdFamilyAssetList.Add(typeToStore);
        }

        /// <summary>
        /// Returns null when no entry matches, so callers must test for null or call ContainsEntry
        /// first.
        /// </summary>
        internal static Dictionary<int, long> GetEntryData(long typeId)
        {
            return _sdFamilyAssetList.FirstOrDefault(f => f.GetLastValue() == typeId)?.GetValueMap();
        }

        /// <summary>
        /// A new list is returned, so adding or removing entries in it does not change the cache,
        /// but the FamilyInfo objects are the cached ones.
        /// </summary>
        internal static List<FamilyInfo> GetFamilies()
        {
            return _sdFamilyList.ToList();
        }


        internal static void ClearFamilies()
        {
            _sdFamilyList.Clear();
        }

        /// <summary>
        /// Every entry whose family id matches contributes its symbols; two entries with id 5 and
        /// three symbols each give six symbols.
        /// </summary>
        internal static List<FamilySymbol> GetFamilySymbols(long sdFamilyTypeId)
        {
            var types = _sdFamilyList.Where(f => f.GetFamilyId() == sdFamilyTypeId).Select(f => f.GetFamilySymbols()).ToList();
            return types.SelectMany(f => f).ToList();
        }

        /// <summary>
        /// Keeps the FamilyInfo entries and only empties each one's symbol list, so
        /// GetFamilySymbols returns nothing until symbols are set again.
        /// </summary>
        internal static void ClearFamilyTypes()
        {
            for (var i = 0; i < _sdFamilyList.Count; i++)
            {
                _sdFamilyList[i].GetFamilySymbols().Clear();
            }
        }

        internal static List<FamilyInfo> GetFamilySnapshot()
        {
            return _sdFamilyList.ToList();
        }

        /// <summary>
        /// The list loaded with true is searched first and the other only on a miss; each call can
        /// trigger a download of either list and syncs the design standard each time.
        /// </summary>
        internal static ProductNew FindProductById(Document doc, long Id)
        {
            var products = GetRedisProducts(doc);
            var prod = products?.Where(p => p.Id == Id).FirstOrDefault();
            if (prod != null) return prod;
            var localProducts = GetLocalProducts(doc);
            prod = localProducts?.Where(p => p.Id == Id).FirstOrDefault();
            return prod;
        }
        internal static BindingList<ProductNew> GetRedisProducts(Document doc)
        {
            // Only records the standard; a product list already loaded is returned as it is, even
            // if the standard has changed since.
            SyncDesignStandard(doc);
            return LoadRedisProducts();
        }
        internal static BindingList<ProductNew> LoadRedisProducts()
        {
            // If the download itself returns an empty list, the next call downloads again.
            if (_productCacheTw.Count == 0)
            {
                var message = new Dictionary<string, string>();
                // The message dictionary filled through ref is not read after the call.
                _productCacheTw = ProductDownloader.LoadProducts(Settings.UseRedisCache, true, ref message, false);
            }
            else
            {
                // Уведомляем ProductCacheService о том, что статус кэша будет взят из памяти, а не с диска
                PelteDex.CommonFunctions.ProductCacheService.NotifyServedFromMemory();
            }

            // All is used only for its side effect; the lambda always returns true, so every
            // product is visited and a changed CommonLocalFolderBase reaches cached products too.
            _productCacheTw.All(p =>
            {
                p.LocalFolderBase = Settings.CommonLocalFolderBase;
                return true;
            });
            return _productCacheTw;
        }
        internal static BindingList<ProductNew> GetLocalProducts(Document doc)
        {
            SyncDesignStandard(doc);
            return LoadLocalProducts();
        }

        internal static BindingList<ProductNew> LoadLocalProducts()
        {
            if (_productCacheUs.Count == 0)
            {
                var message = new Dictionary<string, string>();
                _productCacheUs = ProductDownloader.LoadProducts(Settings.UseRedisCache, false, ref message, false);
            }
            else
            {
                // Уведомляем ProductCacheService о том, что статус кэша будет взят из памяти, а не с диска
                PelteDex.CommonFunctions.ProductCacheService.NotifyServedFromMemory();
            }
            _productCacheUs.All(p =>
            {
                p.LocalFolderBase = Settings.CommonLocalFolderBase;
                return true;
            });
            return _productCacheUs;
        }

        internal static void SyncDesignStandard(Document doc)
        {
            var designStandard = DesignStandardHelper.GetDesignStandard(doc);
            // The test only skips a write of an equal value; after the call DesignStandard always
            // holds the helper's result.
            if (DesignStandard is not null && DesignStandard == designStandard)
                return;
            DesignStandard = designStandard;
        }

        /// <summary>
        /// While the list is empty, two overlapping calls both start a download, and whichever
        /// finishes last is left in the field.
        /// </summary>
        internal static async Task<BindingList<ProductNew>> LoadRedisProductsAsync()
        {
            if (_productCacheTw.Count > 0)
            {
                // Уведомляем ProductCacheService о том, что статус кэша будет взят из памяти, а не с диска
                PelteDex.CommonFunctions.ProductCacheService.NotifyServedFromMemory();
                _productCacheTw.All(p =>
                {
                    p.LocalFolderBase = Settings.CommonLocalFolderBase;
                    return true;
                });
                return _productCacheTw;
            }

            // The blocking download runs on the thread pool; the field is assigned only after it
            // finishes.
            _productCacheTw = await Task.Run(() =>
            {
                var message = new Dictionary<string, string>();
                return ProductDownloader.LoadProducts(Settings.UseRedisCache, true, ref message, false);
            });

            // Устанавливаем LocalFolderBase после загрузки
            _productCacheTw.All(p =>
            {
                p.LocalFolderBase = Settings.CommonLocalFolderBase;
                return true;
            });

            return _productCacheTw;
        }
        
        /// <summary>
        /// Same flow as LoadRedisProductsAsync, but it reads and replaces the list loaded with the
        /// second argument false.
        /// </summary>
        internal static async Task<BindingList<ProductNew>> LoadLocalProductsAsync()
        {
            if (_productCacheUs.Count > 0)
            {
                PelteDex.CommonFunctions.ProductCacheService.NotifyServedFromMemory();
                _productCacheUs.All(p =>
                {
                    p.LocalFolderBase = Settings.CommonLocalFolderBase;
                    return true;
                });
                return _productCacheUs;
            }
            
            _productCacheUs = await Task.Run(() =>
            {
                var message = new Dictionary<string, string>();
                return ProductDownloader.LoadProducts(Settings.UseRedisCache, false, ref message, false);
            });

            _productCacheUs.All(p =>
            {
                p.LocalFolderBase = Settings.CommonLocalFolderBase;
                return true;
            });

            return _productCacheUs;
        }

        /// <summary>
        /// A null result is not cached, so an id that failed is requested from PIAAPI again on
        /// every call.
        /// </summary>
        internal static Item GetItemById(long id)
        {
            // Используем TryGetValue вместо ContainsKey + [] для эффективности
            if (_itemsCache.TryGetValue(id, out var cachedItem))
                return cachedItem;

            // Item не найден в кеше, загружаем и добавляем
            var item = PIAAPI.GetItem(id);
            
            // Кешируем только если Item загружен успешно
            if (item != null)
                _itemsCache[id] = item;
            
            return item;
        }

        /// <summary>
        /// Returns the live dictionary, not a copy; changes made by the caller change the cache.
        /// </summary>
        internal static Dictionary<long, Item> GetItemCache()
        {
            return _itemsCache;
        }

        /// <summary>
        /// Batch-warm the items cache for the provided IDs.
        /// Loads all IDs that are not cached yet in one call,
        /// then stores the results in <see cref="_itemsCache"/> so that
        /// subsequent GetItemById calls hit the cache.
        /// </summary>
        internal static void FetchMissingItems(List<long> ids)
        {
            // Cached ids are dropped before Distinct; ids [1, 2, 2, 3] with 1 cached give [2, 3].
            var unique = ids.Where(id => !_itemsCache.ContainsKey(id)).Distinct().ToList();
            if (unique.Count == 0) return;

            // One fetch for the whole batch instead of one per id
            var items = PIAAPI.GetItems(unique);

            // Items are stored under item.Id, not the requested id; nulls are skipped and existing
            // entries are not overwritten.
            foreach (var item in items)
            {
                if (item != null && !_itemsCache.ContainsKey(item.Id))
                    _itemsCache[item.Id] = item;
            }
        }

        /// <summary>
        /// Batch-warm + lookup helper.
        /// First warms the cache for all IDs in one call,
        /// then returns the resolved items.
        /// </summary>
        internal static List<Item> GetItemsByIds(List<long> ids)
        {
            // Warming first means each lookup below usually hits the cache; an id the batch did
            // not return causes one more single GetItem call.
            FetchMissingItems(ids);

            var result = new List<Item>();
            // The result follows the order of ids, keeps duplicates and leaves out ids that
            // resolved to null, so [7, 7, 9] with 9 missing gives two copies of item 7.
            foreach (var id in ids)
            {
                var item = GetItemById(id);
                if (item != null) result.Add(item);
            }
            return result;
        }

    }
}
