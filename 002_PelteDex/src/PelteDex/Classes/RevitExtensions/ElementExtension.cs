/*
 * Reads and writes the instance Comments parameter (ALL_MODEL_INSTANCE_COMMENTS) of a Revit
 * element. SetComment and GetComment both go through GetCommentParameter, so an element without
 * that parameter makes SetComment return null and GetComment return an empty string. Each method
 * catches any exception, logs its message through log4net under this class's logger, and returns
 * that same null or empty fallback instead of throwing.
 */
using Autodesk.Revit.DB;
using System;
using System.Linq;
using System.Reflection;

namespace PelteDex.Classes.RevitExtensions
{
    public static class ElementExtension
    {
        /// <summary>
        /// Sets the comment to the camera.
        /// </summary>
        /// <param name="Element">Camera</param>
        /// <param name="Comment">Comment</param>
        /// <returns></returns>
        public static Parameter SetComment(this Element Element, string Comment)
        {
            try
            {
                Parameter p = GetCommentParameter(Element);
                if (p != null)
                {
                    // Set changes the model, so the caller must have a transaction open; if the
                    // call throws, the catch logs the error and null is returned.
                    p.Set(Comment);
                    return p;
                }
            }
            catch (Exception e)
            {
                var logger = log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
                logger.Error(e.Message ?? string.Empty);
            }
            return null;
        }


        /// <summary>
        /// Get comment from camera.
        /// </summary>
        /// <param name="Element"></param>
        /// <returns></returns>
        public static string GetComment(this Element Element)
        {
            try
            {
                Parameter p = GetCommentParameter(Element);
                if (p != null)
                {
                    // A null from AsString becomes an empty string, so callers cannot tell an
                    // empty comment from a missing one.
                    return p.AsString() ?? string.Empty;
                }
            }
            catch (Exception e)
            {
                var logger = log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
                logger.Error(e.Message ?? string.Empty);
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the comment parameter from the camera.
        /// </summary>
        /// <param name="Element"></param>
        /// <returns></returns>
        public static Parameter GetCommentParameter(this Element Element)
        {
            try
            {
                // A null Element throws here; the catch logs it and null is returned.
                Parameter p = Element.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
                if (p != null)
                {
                    return p;
                }
            }
            catch (Exception e)
            {
                var logger = log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
                logger.Error(e.Message ?? string.Empty);
            }
            return null;
        }
    }
}
