/*
 * Chooses a folder name from the design standard of the current document and rewrites the Rfa, Txt
 * and File paths of a product in place with regex replacements. A change is logged only for a path
 * whose text actually changed, and the tracker may be null. Any standard other than the two
 * handled ones gives an empty folder, which makes the rewrite use a replacement with no folder
 * prefix.
 */
using System.Text.RegularExpressions;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.Functions;
using PelteDex.PluginSettings.Core.Enums;
using TelnoBex.Classes;

/// <summary>
/// Rewrites the file paths of a product so they point to the folder of the current design standard.
/// </summary>
internal static class ProductFileUpdater
{
    public static void UpdateFilePaths(ProductNew product, IntegrityTracker tracker)
    {
        // A null product or a product with no Files object is left untouched, and nothing is
        // logged.
        if (product?.Files == null)
            return;

        var doc = PelteDex.Global.CurrentDocument;
        var standard = DesignStandardHelper.GetDesignStandard(doc);

        string standardFolder;
        switch (standard)
        {
            case DesignStandard.Dori:
                standardFolder = StringTable.bwk(-1962664139);
                break;
            case DesignStandard.Iec62676Standard2025:
                standardFolder = StringTable.bwk(-1962664191);
                break;
            default:
                standardFolder = string.Empty;
                break;
        }

        tracker?.LogInfo(StringTable.bwk(-1962567235) + standard + StringTable.bwk(-1962567068) + standardFolder + StringTable.bwk(-1962669241));

        if (product.Files.Rfa != null)
        {
            var oldRfa = product.Files.Rfa;
            product.Files.Rfa = ReplaceStandardFolder(product.Files.Rfa, standardFolder);
            // The comparison is by string value, so a path that the regex leaves as it was
            // produces no log line.
            if (oldRfa != product.Files.Rfa)
                tracker?.LogInfo(StringTable.bwk(-1962567094) + oldRfa + StringTable.bwk(-1962613536) + product.Files.Rfa + StringTable.bwk(-1962648497));
        }

        if (product.Files.Txt != null)
        {
            var oldTxt = product.Files.Txt;
            product.Files.Txt = ReplaceStandardFolder(product.Files.Txt, standardFolder);
            if (oldTxt != product.Files.Txt)
                tracker?.LogInfo(StringTable.bwk(-1962567099) + oldTxt + StringTable.bwk(-1962613536) + product.Files.Txt + StringTable.bwk(-1962648497));
        }

        if (product.Files.File != null)
        {
            var oldFile = product.Files.File;
            product.Files.File = ReplaceStandardFolder(product.Files.File, standardFolder);
            if (oldFile != product.Files.File)
                tracker?.LogInfo(StringTable.bwk(-1962567088) + oldFile + StringTable.bwk(-1962613536) + product.Files.File + StringTable.bwk(-1962648497));
        }
    }

    private static string ReplaceStandardFolder(string path, string standardFolder)
    {
        // Null and empty paths are returned as they are, and the other properties are already
        // skipped by their null checks.
        if (string.IsNullOrEmpty(path))
            return path;

        // With no folder, the same pattern as the replace branch is used, but the replacement
        // keeps only the suffix.
        if (string.IsNullOrEmpty(standardFolder))
            return Regex.Replace(path, StringTable.bwk(-1962567134), StringTable.bwk(-1962644401));

        // If the path has either marker, the existing segment is replaced. Otherwise the
        // insertPattern branch below adds the folder in front of a different match.
        if (path.Contains(StringTable.bwk(-1962567114)) || path.Contains(StringTable.bwk(-1962567167)))
        {
            var pattern = StringTable.bwk(-1962567134);
            var replacement = standardFolder + StringTable.bwk(-1962644401);
            return Regex.Replace(path, pattern, replacement);
        }

        var insertPattern = StringTable.bwk(-1962567140);
        var insertReplacement = standardFolder + StringTable.bwk(-1962566917);
        return Regex.Replace(path, insertPattern, insertReplacement);
    }
}
