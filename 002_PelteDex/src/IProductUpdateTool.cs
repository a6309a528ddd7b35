/*
 * Declares operations that fetch, check and update product files under a root directory, mostly
 * taking a Locker and reporting problems through a ref error list. RunBulkUpdate works over both a
 * product list and a local product list, with a SplashScreenManager for progress and a silent
 * flag. Other members validate downloads in a directory and count download statistics.
 */
using System.Collections.Generic;
using System.ComponentModel;
using TelnoBex.Classes;
using PelteDex.RenraBex;
using PelteDex.ZalbeNo;
using PelteDex.ZalbeNo.Core.Services;
using DevExpress.XtraSplashScreen;

internal interface IProductUpdateTool
{
    void ProcessProductFiles(Locker locker, ProductNew product, string rootDir, ref List<string> errors);

    void RunBulkUpdate(PelteDex.ZalbeNo.ZalbeNo updateTool, string directory, BindingList<ProductNew> products,
        Locker locker, SplashScreenManager splashScreenManager, BindingList<ProductNew> localProducts,
        ref List<string> errors, bool silent);

    string GetLocalProductFile(Locker locker, ProductNew product, string rootDir, ref List<string> errors);

    ProductFileInfo BuildProductFileInfo(ProductNew product, string rootDir, ref List<string> errors, bool checkHash, bool checkDesignStandard);

    List<string> UpdateProductSymbol(List<string> errors, ProductNew product, ProductNew replacement, string replacementSymbol);

    DownloadValidationResult ValidateDownloads(BindingList<ProductNew> products, string directory);

    DownloadStatistics GetDownloadStatistics(BindingList<ProductNew> products);
}
