/*
 * Maps the SpecTypeEnum values to the Revit ForgeTypeId specs that CreateSharedParameter uses as
 * the data type when it creates a shared parameter definition.
 */
using CalviRix.Class.Enums;
using Autodesk.Revit.DB;
using System;

namespace CalviRix.Class.Extensions
{
    public static  class ForgeTypeIdExtension
    {
        /// <summary>
        /// The receiver is never read, so the result depends only on spectypenum.
        /// </summary>
        public static ForgeTypeId GetForgeTypeId(this ForgeTypeId id, SpecTypeEnum spectypenum)
        {

            switch (spectypenum)
            {
                // Text and URL come from the String group, Integer from Int, YesNo from Boolean,
                // and Image and Material from Reference, while the rest are top-level SpecTypeId
                // members.
                case SpecTypeEnum.Text:
                    return SpecTypeId.String.Text;
                case SpecTypeEnum.Number:
                    return SpecTypeId.Number;
                case SpecTypeEnum.Area:
                    return SpecTypeId.Area;
                case SpecTypeEnum.Integer:
                    return SpecTypeId.Int.Integer;
                case SpecTypeEnum.Length:
                    return SpecTypeId.Length;
                case SpecTypeEnum.YesNo:
                    return SpecTypeId.Boolean.YesNo;
                case SpecTypeEnum.MassDensity:
                    return SpecTypeId.MassDensity;
                case SpecTypeEnum.Image:
                    return SpecTypeId.Reference.Image;
                case SpecTypeEnum.Material:
                    return SpecTypeId.Reference.Material;
                case SpecTypeEnum.URL:
                    return SpecTypeId.String.Url;
                case SpecTypeEnum.Volume:
                    return SpecTypeId.Volume;


                // Currency, and any enum value not listed above, gets null instead of a spec.
                default:
                case SpecTypeEnum.Currency:
                    return null;
            }

        }
    }
}
