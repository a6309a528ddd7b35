/*
 * Copies PIA data onto matching products, pairing each product with the first PIA item whose Id
 * equals the product's Id. One overload reads full items by looking up fixed property keys;
 * another reads compact items whose values are already typed fields; the BindingList overload
 * converts to a List and delegates to the compact List overload. Each matched product is flagged
 * with PIADATA "TRUE", and each optional field is overwritten only when the source holds a value.
 * Log messages are collected, de-duplicated, sorted and written to debug output once at the end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace TelnoBex.PIAAPI.API
{
   
    public class HelperFunctions
    {
        /// <summary>
        /// Will read the PIAItems list and get the associated PIA property keys, then assign them to their approriate "ProductNew" in the 
        /// products list.
        /// </summary>
        public static void AddPIADataToProductsList(List<Classes.DataSource.Item> PIAItems, ref List<TelnoBex.Classes.ProductNew> products)
        {
            Classes.DataSource.Item currItem = null;
            // Collects one message per assigned field; identical messages from many products
            // collapse into one after the Distinct below.
            List<string> addedList = new List<string>();
            foreach (var product in products)
            {
                // A linear search for each product; null entries are skipped, and when Ids repeat
                // only the first item is used.
                currItem = PIAItems.FirstOrDefault(a => a != null && a.Id == product.Id);
                // Products with no matching item are left untouched and get no PIADATA flag.
                if (currItem == null)
                    continue;

                ///Assign the PIADATA to the current product
                string PIADATA = "TRUE";
                // Set for every matched product, even when none of the fields below are found.
                product.Properties.PIADATA = "TRUE";
                addedList.Add("Added PIADATA: " + PIADATA);

                //Assign the TPM value to the current product
                string TPM = currItem == null ? null : currItem.Properties?.Where(a => a != null && a.PropertyKey == "6_1016ustomGroup1892_00_19_0" && a.Value != string.Empty)?.FirstOrDefault()?.Value?.ToString()?.ToUpper();
                // The value was upper-cased, so "yes" or "Yes" becomes true and any other
                // non-empty value, e.g. "No", becomes false; empty values were filtered out,
                // leaving TPM unchanged.
                if (TPM != null)
                {
                    product.Properties.TPM = (TPM == "YES");
                    addedList.Add("    Added TMPM: " + TPM);
                }

                //Assign the PanCameraType value to the current product
                string propPanCameraType = currItem?.Properties?.Where(a => a != null && a.PropertyKey == "6_117ustomGroup1840_00_34_0" && a.Value != string.Empty)?.FirstOrDefault()?.Value?.ToString();
                // Copied as-is with no case change; the first non-empty value under that key wins.
                if (propPanCameraType != null)
                {
                    product.Properties.PanCameraType = propPanCameraType;
                    addedList.Add("    Added PanCameraType: " + propPanCameraType);
                }


                // Kept as the unparsed string in the Raw field, like the two fields that follow.
                var numberOfImageSensors = currItem?.Properties?.Where(a => a != null && a.PropertyKey == "6_171ustomGroup1845_00_44_0" && a.Value != string.Empty).FirstOrDefault()?.Value?.ToString();
                if (numberOfImageSensors != null)
                {
                    product.Properties.NumberOfImageSensorsRaw = numberOfImageSensors;
                    addedList.Add("    Added NumberOfImageSensorsRaw: " + numberOfImageSensors);
                }

                var officialCategories = currItem?.Properties?.Where(a => a != null && a.PropertyKey == "6_1383ustomGroup1860_00_64_0" && a.Value != string.Empty)?.FirstOrDefault()?.Value?.ToString();
                if (officialCategories != null)
                {
                    product.Properties.OfficialCategoriesRaw = officialCategories;
                    addedList.Add("    Added OfficialCategoriesRaw: " + officialCategories);
                }


                var analyticsComputeCapability = currItem?.Properties?.Where(a => a != null && a.PropertyKey == "6_1378ustomGroup1861_00_63_0" && a.Value != string.Empty)?.FirstOrDefault()?.Value?.ToString();
                if (analyticsComputeCapability != null)
                {
                    product.Properties.AnalyticsComputeCapabilityRaw = analyticsComputeCapability;
                    addedList.Add("    Added AnalyticsComputeCapabilityRaw: " + analyticsComputeCapability);
                }


                // Stored as the raw text, with no parsing or validation.
                var HDTVResolution = currItem?.Properties?.Where(a => a != null && a.PropertyKey == "6_1413ustomGroup1864_00_69_0" && a.Value != string.Empty)?.FirstOrDefault()?.Value?.ToString();
                if (HDTVResolution != null)
                {
                    product.Properties.HDTVResolution = HDTVResolution;
                    addedList.Add("    Added HDTVResolution: " + HDTVResolution);
                }

                // The MaxValue start value does not survive: TryParse assigns DateTime.MinValue
                // when it fails, and only the success branch writes to the product.
                DateTime endOfLife = DateTime.MaxValue;
                // This filter checks for null rather than empty; an empty or unparseable value
                // fails TryParse, so EndOfLifeDate keeps its earlier value.
                var endOfLifeString = currItem?.Properties?.Where(a => a != null && a.PropertyKey == "6_1404ustomGroup1870_00_75_0" && a.Value != null)?.FirstOrDefault()?.Value?.ToString();
                // TryParse returns false for null and uses the current culture's date formats.
                if (DateTime.TryParse(endOfLifeString, out endOfLife))
                {
                    product.Properties.EndOfLifeDate = endOfLife;
                    addedList.Add($"    Added EndOfLifeDate: {endOfLife}");
                }


            }


            // Sorting reorders messages across products, so the indented field lines no longer
            // follow their PIADATA line.
            addedList = addedList.Distinct().ToList();
            addedList.Sort();
            // Debug.WriteLine is conditional on DEBUG, so release builds produce no output here.
            foreach (var message in addedList)
                System.Diagnostics.Debug.WriteLine(message);
           
        }




        /// <summary>
        /// Will read the PIAItems list and get the associated PIA property keys, then assign them to their approriate "ProductNew" in the 
        /// products list.
        /// </summary>
        public static void AddPIADataToProductsList(List<Classes.DataSource.ItemCompact> PIAItems, ref BindingList<TelnoBex.Classes.ProductNew> products)
        {
            // Copies the elements into a new List so the List overload can fill them in.
            List<TelnoBex.Classes.ProductNew> productList = products.ToList();
            AddPIADataToProductsList(PIAItems, ref productList);

            // The caller's reference is replaced with a new BindingList wrapping the list;
            // handlers or bindings attached to the old instance do not move to the new one.
            products = new BindingList<TelnoBex.Classes.ProductNew>(productList);


        }

        /// <summary>
        /// Will read the PIAItems list and get the associated PIA property keys, then assign them to their approriate "ProductNew" in the 
        /// products list.
        /// </summary>
        public static void AddPIADataToProductsList(List<Classes.DataSource.ItemCompact> PIAItems, ref List<TelnoBex.Classes.ProductNew> products)
        {
            Classes.DataSource.ItemCompact currItem = null;
            List<string> addedList = new List<string>();
            foreach (var product in products)
            {
                // Compact items expose a lower-case id field, which is matched against the
                // product's Id.
                currItem = PIAItems.FirstOrDefault(a => a != null && a.id == product.Id);
                if (currItem == null)
                    continue;

                ///Assign the PIADATA to the current product
                string PIADATA = "TRUE";
                product.Properties.PIADATA = "TRUE";
                addedList.Add("Added PIADATA: " + PIADATA);

                //Assign the TPM value to the current product
                string TPM = currItem?.properties?.TPM;
                // Compared with "YES" exactly, without upper-casing, so "yes" sets TPM to false.
                if (TPM != null)
                {
                    product.Properties.TPM = (TPM == "YES");
                    addedList.Add("    Added TMPM: " + TPM);
                }

                //Assign the PanCameraType value to the current product
                string propPanCameraType = currItem?.properties?.panCameraType;
                if (propPanCameraType != null)
                {
                    product.Properties.PanCameraType = propPanCameraType;
                    addedList.Add("    Added PanCameraType: " + propPanCameraType);
                }


                // Unlike the full-item overload, empty strings are not filtered here, so an empty
                // value overwrites the product's existing one.
                var numberOfImageSensors = currItem?.properties?.numberOfImageSensors;
                if (numberOfImageSensors != null)
                {
                    product.Properties.NumberOfImageSensorsRaw = numberOfImageSensors;
                    addedList.Add("    Added NumberOfImageSensorsRaw: " + numberOfImageSensors);
                }

                var officialCategories = currItem?.properties?.officialCategories;
                if (officialCategories != null)
                {
                    product.Properties.OfficialCategoriesRaw = officialCategories;
                    addedList.Add("    Added OfficialCategoriesRaw: " + officialCategories);
                }


                var analyticsComputeCapability = currItem?.properties?.analyticsComputeCapability;
                if (analyticsComputeCapability != null)
                {
                    product.Properties.AnalyticsComputeCapabilityRaw = analyticsComputeCapability;
                    addedList.Add("    Added AnalyticsComputeCapabilityRaw: " + analyticsComputeCapability);
                }


                var HDTVResolution = currItem?.properties?.HDTVResolution;
                if (HDTVResolution != null)
                {
                    product.Properties.HDTVResolution = HDTVResolution;
                    addedList.Add("    Added HDTVResolution: " + HDTVResolution);
                }

                DateTime endOfLife = DateTime.MaxValue;
                // A null or unparseable string fails TryParse and leaves the product's date
                // unchanged.
                var endOfLifeString = currItem?.properties?.endOfLifeDate;
                if (DateTime.TryParse(endOfLifeString, out endOfLife))
                {
                    product.Properties.EndOfLifeDate = endOfLife;
                    addedList.Add($"    Added EndOfLifeDate: {endOfLife}");
                }


            }


            // Logging works the same way as in the full-item overload.
            addedList = addedList.Distinct().ToList();
            addedList.Sort();
            foreach (var message in addedList)
                System.Diagnostics.Debug.WriteLine(message);

        }



    }
}
