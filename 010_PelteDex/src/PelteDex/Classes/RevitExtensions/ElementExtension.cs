/*
 * Extension methods that read and write an element's instance comment via the built-in
 * ALL_MODEL_INSTANCE_COMMENTS parameter. SetComment and GetComment both go through
 * GetCommentParameter; each method logs any exception with log4net and returns null or an empty
 * string instead of throwing.
 */
using Autodesk.Revit.DB;

using System;
using System.Reflection;

using Element = Autodesk.Revit.DB.Element;

namespace PelteDex.Classes.RevitExtensions
{
    public static class ElementExtension
    {
        /// <summary>
        /// Returns the parameter after setting it, or null if the element lacks it or Set throws;
        /// Revit only allows the change inside an open transaction, and a failure there ends in the
        /// logged catch.
        /// </summary>
        public static Parameter SetComment(this Element Element, string Comment)
        {
            Parameter Param = null;
            bool ok = false;
            try
            {
                Param = Element.GetCommentParameter();
                if (Param != null)
                {
                    ok = true;
                }
                if (!ok) return null;
                Param.Set(Comment);
                return Param;
            }
            catch (Exception Ex)
            {
                log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                logger.Error(Ex.Message??string.Empty);
            }
            return null;
        }
        /// <summary>
        /// Never returns null: a missing parameter, an unset value or an exception all yield an
        /// empty string.
        /// </summary>
        public static string GetComment(this Element Element)
        {
            Parameter Param = null;
            bool ok = false;
            try
            {
                Param = Element.GetCommentParameter();
                if (Param != null)
                {
                    ok = true;
                }
                if (!ok) return string.Empty;
                string s = Param.AsString();
                return s ?? string.Empty;
            }
            catch (Exception Ex)
            {
                log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                logger.Error(Ex.Message ?? string.Empty);
            }
            return string.Empty;
        }
        /// <summary>
        /// Returns null both when the element has no such parameter and when the lookup throws.
        /// </summary>
        public static Parameter GetCommentParameter(this Element Element)
        {
            Parameter Param = null;
            bool ok = false;
            try
            {
                Param = Element.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
                if (Param != null)
                {
                    ok = true;
                }
                if (!ok) return null;
                return Param;
            }
            catch (Exception Ex)
            {

                log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                logger.Error(Ex.Message ?? string.Empty);
            }
            return null;
        }
    }
}
