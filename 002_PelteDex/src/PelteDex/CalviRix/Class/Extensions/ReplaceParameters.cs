/*
 * Replaces old family parameter names with new shared-parameter names in a Revit document.
 * AccesAndReplaceParameters first obtains the application's shared parameter file and requires its
 * path to contain a specific agency folder. It then builds the two name lists, passes them with
 * the file to ReplaceParametersFromOldToNew, and saves the document. The old and new lists are
 * built in the same order with the same count of 20, so their entries line up index for index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using CalviRix.Class.Extensions;

namespace PelteDex.CalviRix.Class.Extensions
{
    public partial class ReplaceParameters
    {
        public static void AccesAndReplaceParameters(Document doc, FamilyManager docFamily)
        {
            var sharedParamFile = doc.Application.AccessOrCreateSharedParameterFile(true);
            var path = sharedParamFile?.Filename;
            // sharedParamFile is tested first, so path.Contains is reached only when the file
            // exists; the folder test is a substring match, and a mismatch throws before any
            // parameter is touched.
            if (sharedParamFile == null || !path.Contains(@"DALDENIA Agence 1\01#4_OutilsParamètres"))
            {
                // 4. Lever une exception personnalisée si le fichier n'est pas trouvé ou est incorrect
                throw new InvalidOperationException("Le fichier Shared_Parameter_OutilsAxis.txt n'a pas été trouvé ou n'est pas situé dans le répertoire requis.");
            }

            IList<string> oldParamNames = GetOldParameterNames();
            IList<string> newParamNames = GetNewParameterNames();

            // The two lists are passed together, so an entry added to one list needs its
            // counterpart at the same index in the other.
            ReplaceParametersFromOldToNew(doc, oldParamNames, newParamNames, sharedParamFile);

            // Save runs only if the replacement returns normally; an exception from it propagates
            // and this method does not save.
            doc.Save();
        }


        /// <summary>
        /// Each call returns a new list, so callers may modify it without affecting later calls.
        /// </summary>
        public static IList<string> GetOldParameterNames()
        {
            var listOld = new List<string>();
            //Paramètres de style d'étage
            listOld.Add("xxxCLE_PLAN");
            // The leading "z" also appears on the matching new name at index 1, "zDALDENIA_CLE -
            // VUE DE DETAIL (O/N)".
            listOld.Add("zCLE_VUE_DETAIL");

            //Paramètres de style de grille
            listOld.Add("xxxCLE - MARQUE");
            listOld.Add("xxxxAXE_Libellé");
            listOld.Add("xxxCLE - Axe généré");
            listOld.Add("xxxPerpendiculaire");
            listOld.Add("xxxAxe propre");
            listOld.Add("xxxxAxe libre");
            listOld.Add("xxxxExtraordinaire");
            listOld.Add("xxxCLE - Libellé");
            listOld.Add("xxxSupprimer cadre");
            listOld.Add("xxxxModel Axis");
            listOld.Add("xxxxTexte");
            listOld.Add("xxxSymbole");
            listOld.Add("xxxAxe");
            // This is index 15, separate from "xxxPerpendiculaire" at index 5 even though both
            // lead to perpendicular-to-wall names.
            listOld.Add("xxxPerpendiculaire (Pose Affirmé - Création Façade)");
            listOld.Add("xxxxType Graphique (Pose Affirmé - Création Façade)");
            listOld.Add("xxxCad");
            listOld.Add("xxxCode Type");
            listOld.Add("xxxPas de cadre mais tête");

            return listOld;
        }

        /// <summary>
        /// The order must mirror GetOldParameterNames: for example, index 0 pairs "xxxCLE_PLAN"
        /// with "DALDENIA_CLE - PLAN (O/N)".
        /// </summary>
        public static IList<string> GetNewParameterNames()
        {
            var listNew = new List<string>();
            //Paramètres de style d'étage
            listNew.Add("DALDENIA_CLE - PLAN (O/N)");
            listNew.Add("zDALDENIA_CLE - VUE DE DETAIL (O/N)");

            //Paramètres de style de grille
            listNew.Add("DALDENIA_CLE - MARQUE");
            listNew.Add("DALDENIA_AXE_SENS_Libellé");
            listNew.Add("DALDENIA_CLE - Axe généré");
            listNew.Add("DALDENIA_GRILLE - Perpendiculaire au mur");
            listNew.Add("DALDENIA_AXE - Limite simple entité");
            listNew.Add("DALDENIA_AXE - Limite libre");
            listNew.Add("DALDENIA_AXE - Lié aux limites (boutées)");
            listNew.Add("DALDENIA_CLE - Libellé");
            listNew.Add("DALDENIA_GRILLE - Supprimer le cadre");
            listNew.Add("DALDENIA_CLE - Axe définissant un système");
            listNew.Add("DALDENIA_AXE_SENS_Texte");
            listNew.Add("DALDENIA_AXE_SENS_symbole");
            listNew.Add("DALDENIA_Axe");
            // Differs from index 5 only by "_" instead of " - ", so the two count as distinct
            // parameter names.
            listNew.Add("DALDENIA_GRILLE_Perpendiculaire au mur");
            listNew.Add("DALDENIA_GRILLE_Type");
            listNew.Add("DALDENIA_UNAIR - Ne pas mettre à jour");
            listNew.Add("DALDENIA_CLE - Code Type");
            listNew.Add("DALDENIA_AXE_Pas de cadre mais tête");

            return listNew;
        }

    }
}
