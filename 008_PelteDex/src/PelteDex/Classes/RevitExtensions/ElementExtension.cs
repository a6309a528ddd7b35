using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using log4net;
using System;
using System.Reflection;

namespace PelteDex.Classes.RevitExtensions
{
  public static class ElementExtension
  {
    /// <summary>
    /// Set comment value on element.
    /// </summary>
    /// <param name="Element"></param>
    /// <param name="Comment">Value to set</param>
    /// <returns>Changed Parameter</returns>
    public static Parameter SetComment(this Element Element, string Comment)
    {
      // Failures are logged and reported as a null return instead of being thrown to the caller.
      try
      {
        var cp = Element.GetCommentParameter();
        if (cp != null)
        {
          // Revit requires an open transaction to set a parameter; outside one this throws, and
          // the exception is logged with null returned.
          cp.Set(Comment);
          return cp;
        }
      }
      catch (Exception e)
      {
        var logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        logger.Error(e.Message ?? string.Empty);
      }

      return null;
    }

    /// <summary>
    /// Get element Comment
    /// </summary>
    /// <param name="Element"></param>
    /// <returns>Comment parameter</returns>
    public static string GetComment(this Element Element)
    {
      // A missing parameter or an exception both give an empty string, so callers cannot tell "no
      // comment" from "no parameter".
      try
      {
        var cp = Element.GetCommentParameter();
        if (cp != null)
        {
          return cp.AsString();
        }
      }
      catch (Exception e)
      {
        var logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        logger.Error(e.Message ?? string.Empty);
      }

      return string.Empty;
    }

    /// <summary>
    /// Access element comment parameter. Elements that can have comment are; Direct Shapes, Filled Regions.
    /// </summary>
    /// <param name="Element">Element or element subclass</param>
    /// <returns>Comment parameter if found.</returns>
    public static Parameter GetCommentParameter(this Element Element)
    {
      try
      {
        // Elements without an instance comment parameter return null here instead of throwing.
        var commentParameter = Element.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
        if (commentParameter != null)
        {
          return commentParameter;
        }
      }
      catch (Exception e)
      {
        var logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        logger.Error(e.Message ?? string.Empty);
      }

      return null;
    }

  }
}
