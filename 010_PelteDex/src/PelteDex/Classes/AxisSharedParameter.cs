/*
 * Loads a Revit shared parameter into a document and checks whether it is already bound there.
 * Exists looks for a bound definition under any of its names whose binding covers every configured
 * category. The core TryAdd finds or creates the definition in the shared-parameter file, binds
 * it, then searches the bindings again to call SetAllowVaryBetweenGroups. The two other TryAdd
 * overloads first check the state of the transaction they are given, then wrap the core call in
 * their own Transaction or SubTransaction.
 */
using CalviRix.Class.Enums;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PelteDex.Classes
{
	public class AxisSharedParameter
	{
		public string Name { get; set; } = string.Empty;
		public List<string> AlternativeNames { get; set; } = new List<string>();
		public Guid Guid;
		public BindingType Binding { get; set; }
		public BuiltInCategory[] Categories { get; set; }
		public ParameterType ParameterType { get; set; }
		public bool AllowVaryBetweenGroups { get; set; } = false;
		public bool Visible { get; set; } = true;
		public BuiltInParameterGroup Group { get; set; }

		/// <summary>
		/// Candidate names are tried in order: Name, then AlternativeNames, then additionalNames. A
		/// match counts only if its category set contains every entry of Categories, so a binding
		/// covering one of two required categories fails. Any exception yields false.
		/// </summary>
		public bool Exists(Document doc, List<string> additionalNames = null)
		{
			var checknames = new List<string>
			{
				Name
			};
			checknames.AddRange(AlternativeNames);
			if (additionalNames != null)
			{
				checknames.AddRange(additionalNames);
			}

			try
			{
				var iter = doc.ParameterBindings.ForwardIterator();
				foreach (var definition in checknames)
				{
					// Reset makes each candidate name scan the whole binding map.
					iter.Reset();
					while (iter.MoveNext())
					{
						if (iter.Key.Name.Equals(definition))
						{
							var sek = iter.Current as ElementBinding;
							CategorySet categories = sek.Categories;
							bool bo = true;
							foreach (BuiltInCategory cat in Categories)
							{
								bool catexists = false;
								foreach (Category item1 in categories)
								{
									// Categories are matched by comparing the category id's
									// integer with the enum's integer value.
									if (item1.Id.IntegerValue.Equals((int)cat))
									{
										catexists = true;
										break;
									}
								}
								if (!catexists)
								{
									bo = false;
									break;
								}
							}
							if (bo)
							{
								return true;
							}
						}
					}
				}
			}
			catch (Exception)
			{
				return false;
			}
			return false;
		}

		/// <summary>
		/// Reuses a same-named definition from the file group with defGroup's name, and creates one
		/// in defGroup with this Guid only if none is found. The Insert result is discarded.
		/// </summary>
		public static Autodesk.Revit.DB.Definition AddSharedParameter(
			Document doc,
			DefinitionFile defFile,
			DefinitionGroup defGroup,
			InstanceBinding instanceBidning,
			AxisSharedParameter sharedParameter)
		{
			var defGr = defFile.Groups.Where(e => e.Name == defGroup.Name).FirstOrDefault();
			Definition def = defGr?.Definitions.Where(x => x.Name == sharedParameter.Name).FirstOrDefault();

			if (def == null)
			{
				var egg = new ExternalDefinitionCreationOptions(sharedParameter.Name, sharedParameter.ParameterType)
				{
					Visible = true,
					GUID = sharedParameter.Guid
				};
				def = defGroup.Definitions.Create(egg);
			}
			var ib = doc.ParameterBindings;
			_ = ib.Insert(def, instanceBidning, sharedParameter.Group);

			var ee = doc.ParameterBindings;
			var iter = ee.ForwardIterator();

			while (iter.MoveNext())
			{
				Definition findef = ((DefinitionBindingMapIterator)iter).Key;
				if (findef.Name == sharedParameter.Name)
				{
					// The key is cast to InternalDefinition, which exposes
					// SetAllowVaryBetweenGroups. The empty catch leaves the binding in place if
					// that call fails.
					var inf = ((DefinitionBindingMapIterator)iter).Key as InternalDefinition;
					try
					{
						inf.SetAllowVaryBetweenGroups(doc, true);
					}
					catch
					{
					}
					break;
				}
			}
			return def;
		}

		/// <summary>
		/// Requires a started, unfinished TransactionGroup and commits the core TryAdd in its own
		/// named Transaction.
		/// </summary>
		public Definition TryAdd(Document doc, DefinitionFile file, string group, TransactionGroup transactionGroup)
		{
			if (!transactionGroup.HasStarted() || transactionGroup.HasEnded())
			{
				throw new Exception("transaction group for Definition.TryAdd must be started and not ended");
			}
			Definition macbeth = null;

			using (Transaction tuebingen = new Transaction(doc, "Loading parameter " + Name))
			{
				tuebingen.Start();
				macbeth = TryAdd(doc, file, group);
				tuebingen.Commit();
			}
			return macbeth;
		}

		/// <summary>
		/// Requires a started, unfinished Transaction and commits the core TryAdd in a
		/// SubTransaction.
		/// </summary>
		public Definition TryAdd(Document doc, DefinitionFile file, string group, Transaction transaction)
		{
			if (!transaction.HasStarted() || transaction.HasEnded())
			{
				throw new Exception("transaction for Definition.TryAdd must be started and not ended");
			}

			Definition macbeth = null;

			using (SubTransaction subtransaction = new SubTransaction(doc))
			{
				subtransaction.Start();
				macbeth = TryAdd(doc, file, group);
				subtransaction.Commit();
			}

			return macbeth;
		}

		public Definition TryAdd(Document doc, DefinitionFile file, string group)
		{
			try
			{
				// An already bound parameter is left unchanged. The file's definition is returned,
				// or null if the group or name is missing from the file.
				if (Exists(doc))
				{
					return file.Groups.Where(x => x.Name == group).FirstOrDefault()?.Definitions.Where(x => x.Name == Name).FirstOrDefault();
				}

				DefinitionGroups groups = file.Groups;
				DefinitionGroup defgr = groups[group];
				if (defgr == null)
				{
					try
					{
						defgr = groups.Create(group);
					}
					catch (Exception ez)
					{
						var err = ez.Message;
					}
				}
				DefinitionGroup defGr = file.Groups.Where(e => e.Name == group).FirstOrDefault();
				Definition def = defGr?.Definitions.Where(x => x.Name == Name).FirstOrDefault();

				if (def == null)
				{
					var eg = new ExternalDefinitionCreationOptions(Name, ParameterType)
					{
						Visible = true,
						GUID = Guid
					};
					def = defgr.Definitions.Create(eg);
				}
				BindingMap a;
				Binding binding = null;
				a = doc.ParameterBindings;
				var catarray = new CategorySet();
				foreach (BuiltInCategory item in Categories)
				{
					catarray.Insert(doc.Settings.Categories[item]);
				}

				if (Binding == BindingType.Instance)
				{
					binding = new InstanceBinding(catarray);
				}
				else if (Binding == BindingType.Type)
				{
					binding = new TypeBinding(catarray);
				}
				// Insert returns false when the definition is already bound, so ReInsert replaces
				// that binding's categories and group.
				if (!a.Insert(def, binding, Group))
					a.ReInsert(def, binding, Group);
				var b = doc.ParameterBindings;
				var iter = b.ForwardIterator();
				while (iter.MoveNext())
				{
					var c = iter.Key;
					if (c.Name == Name)
					{
						var merd = ((DefinitionBindingMapIterator)iter).Key as InternalDefinition;
						try
						{
							merd.SetAllowVaryBetweenGroups(doc, true);
						}
						catch
						{
						}
						break;
					}
				}
				return def;
			}
			catch (Exception)
			{
				// Any failure in lookup, creation or binding returns null instead of throwing.
				return null;
			}
		}

		/// <summary>
		/// A new instance is built on every get, so changes to it don't carry over to later reads.
		/// </summary>
		public static AxisSharedParameter AxisAutoUpdateViewName
		{
			get
			{
				return new AxisSharedParameter()
				{
					Name = "Axis Auto Update View Name",
					Guid = new Guid("A8B65D3F-E18F-407C-8085-FE4CDE3AE053"),
					ParameterType = ParameterType.YesNo,
					Binding = BindingType.Instance,
					Group = (BuiltInParameterGroup)(-5000123),
					AllowVaryBetweenGroups = true,
					Visible = true,
					Categories = new BuiltInCategory[] { (BuiltInCategory)(-2008079) }
				};
			}
		}
	}
}
