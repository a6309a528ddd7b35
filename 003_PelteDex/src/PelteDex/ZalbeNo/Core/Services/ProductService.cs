/*
 * Loads product lists by delegating to other loaders. One path feeds an API token and two values
 * read from the local machine registry into ProductDataLoader.dlp. The other calls
 * ProductCatalog.LoadProducts. The ref overloads replace the caller's list reference with the
 * newly loaded list. LoadProducts also fetches PIA item data when the loaded list is empty or no
 * product carries it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Autodesk.Revit.DB;
using PelteDex.RenraBex;
using TelnoBex.Classes;
using TelnoBex.PIAAPI.API;

namespace PelteDex.ZalbeNo.Core.Services
{
    public class ProductService : IProductService
    {
        /// <summary>
        /// Passes every argument straight to ProductDataLoader.dlp, so onlineConfig may be
        /// reassigned there.
        /// </summary>
        public BindingList<ProductNew> GetProductData(TelnoBex.Token token, object products, object config, bool useCache, ref Config onlineConfig, string logMethod)
        {
            return ProductDataLoader.dlp(token, products, config, useCache, ref onlineConfig, logMethod);
        }

        /// <summary>
        /// The second argument to ProductCatalog.LoadProducts is always false here, and
        /// forceRefresh goes in fourth position, after the log.
        /// </summary>
        public BindingList<ProductNew> GetProductsAzurePIA(bool useCache, bool forceRefresh, ref Dictionary<string, string> log)
        {
            return ProductCatalog.LoadProducts(useCache, false, ref log, forceRefresh);
        }

        /// <summary>
        /// Returns whatever subset UpdatableProductFilter.aal selects from the full list.
        /// </summary>
        public BindingList<ProductNew> GetAllUpdatableItems(BindingList<ProductNew> fullListOfProducts)
        {
            return UpdatableProductFilter.aal(fullListOfProducts);
        }

        public BindingList<ProductNew> GetItemsFromAPI(List<Element> securityDevices, BindingList<ProductNew> products, ref List<string> notFoundList)
        {
            throw new NotImplementedException(StringLookup.cob(996112215));
        }

        public List<string> CheckAvailabilityFromAPI(List<Element> securityDevices, BindingList<ProductNew> products)
        {
            throw new NotImplementedException(StringLookup.cob(996112215));
        }

        /// <summary>
        /// Callers get a new list in products, not additions to the list they passed in.
        /// </summary>
        public void GetProducts(bool useCache, ref BindingList<ProductNew> products, ref Config onlineConfig, ref Dictionary<string, string> log)
        {
            LoadProducts(useCache, ref products, ref onlineConfig, ref log);
        }

        public void GetProductsAzurePIA(bool useCache, ref BindingList<ProductNew> products, ref Dictionary<string, string> log, bool forceRefresh = false)
        {
            LoadProductsFromPia(useCache, ref products, ref log, forceRefresh);
        }

        internal void LoadProducts(bool useCache, ref BindingList<ProductNew> products, ref Config onlineConfig, ref Dictionary<string, string> log)
        {
            // Both registry values stay untyped objects and are handed to the loader unconverted.
            object productsString = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, StringLookup.cob(996121419));
            object configString = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, StringLookup.cob(996121432));
            // The log label is the full name of the declaring type, or null if reflection yields
            // nothing.
            string logMethod = System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName;

            products = ProductDataLoader.dlp(TelnoBex.API.GetToken(), productsString, configString, useCache, ref onlineConfig, logMethod);

            //we want to get the PIA data if its missing..that only comes from their API
            if (products.Count == 0 || products.Where(x => x.Properties != null && x?.Properties.PIADATA != null).FirstOrDefault() == null)
            {
                List<TelnoBex.PIAAPI.Classes.DataSource.ItemCompact> cameraList = TelnoBex.PIAAPI.PIAAPI.GetItems(ref log);
                // Merges the fetched items into the list already loaded rather than replacing it.
                TelnoBex.PIAAPI.API.HelperFunctions.AddPIADataToProductsList(cameraList, ref products);
            }
        }

        internal void LoadProductsFromPia(bool useCache, ref BindingList<ProductNew> products, ref Dictionary<string, string> log, bool forceRefresh = false)
        {
            products = ProductCatalog.LoadProducts(useCache, false, ref log, forceRefresh);
        }
    }
}
