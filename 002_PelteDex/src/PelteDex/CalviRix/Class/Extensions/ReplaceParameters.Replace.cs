using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace PelteDex.CalviRix.Class.Extensions
{
    public partial class ReplaceParameters
    {
        /// <summary>
        /// Replaces, in the family document, each parameter named in oldParamNames by the shared
        /// parameter of the same index in newParamNames, taken from the shared parameter file. The
        /// replacement keeps the group, the instance/type kind and the values. A pair whose old
        /// parameter is absent, whose new name is already in the family, or whose new name is in no
        /// group of the file is skipped. All pairs run in one transaction.
        /// </summary>
        private static void ReplaceParametersFromOldToNew(Document doc, IList<string> oldParamNames, IList<string> newParamNames, DefinitionFile sharedParamFile)
        {
            FamilyManager familyManager = doc.FamilyManager;

            using (var transaction = new Transaction(doc, "Replace parameters"))
            {
                transaction.Start();

                for (int i = 0; i < Math.Min(oldParamNames.Count, newParamNames.Count); i++)
                {
                    FamilyParameter oldParameter = familyManager.get_Parameter(oldParamNames[i]);
                    if (oldParameter == null || familyManager.get_Parameter(newParamNames[i]) != null)
                        continue;

                    ExternalDefinition newDefinition = sharedParamFile.Groups
                        .SelectMany(group => group.Definitions.Cast<Definition>())
                        .OfType<ExternalDefinition>()
                        .FirstOrDefault(definition => definition.Name == newParamNames[i]);
                    if (newDefinition == null)
                        continue;

                    familyManager.ReplaceParameter(oldParameter, newDefinition, oldParameter.Definition.GetGroupTypeId(), oldParameter.IsInstance);
                }

                transaction.Commit();
            }
        }
    }
}
