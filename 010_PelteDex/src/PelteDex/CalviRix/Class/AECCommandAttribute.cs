/*
 * Carries the ribbon button text, tooltip, description and optional availability class that
 * AECCommand reads.
 */
using System;

namespace PelteDex.CalviRix.Class;

public class AECCommandAttribute : Attribute
{
  public string Text { get; set; }
  public string Tooltip { get; set; }
  public string Description { get; set; }
  public string AvailabilityClassName { get; set; }
}
