/*
 * Loads product families into the active Revit document and places their types. It uses a download
 * service to get each product's local family archive, and it hides and shows a product browser
 * form while the user picks points. The main path is HandleFamilyLoadingComplete, which works
 * inside a transaction named Place Family. For each product it finds or downloads the archive,
 * reads an optional sibling list file for symbol names, loads the family or the chosen symbols,
 * and then runs one of three placement modes. Smaller helpers test visibility in a view, look up
 * symbols, read symbol-name lists and cancel document closing, and most of them turn exceptions
 * into null, false or empty results.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using PelteDex;
using PelteDex.RenraBex;
using PelteDex.RenraBex.RenraBex.Interfaces.Services;
using PelteDex.RenraBex.Core.Services;
using DevExpress.XtraEditors;
using log4net;
using View = Autodesk.Revit.DB.View;

/// <summary>
/// Each public interface member forwards to a private ...Internal method, so the behaviour is all
/// in the private half. The only instance state is the three fields set in the constructor.
/// </summary>
internal sealed class RevitIntegrationService : IRevitIntegrationService
{
	private readonly IDownloadService _downloadService;

	private readonly IFileService _fileService;

	/// <summary>
	/// Product browser form. It is hidden while PickPoint waits for a click in the Revit view and
	/// is shown again afterwards, whether or not a point was picked.
	/// </summary>
	private frmProductSelector frmBrowser;

	/// <summary>
	/// A null for any of the three dependencies raises ArgumentNullException, checked just before
	/// that dependency is stored, so a constructed instance always holds all three.
	/// </summary>
	public RevitIntegrationService(IDownloadService downloadService, IFileService fileService, frmProductSelector formBrowser)
	{
		if (downloadService == null)
		{
			throw new ArgumentNullException("downloadService");
		}
		_downloadService = downloadService;
		if (fileService == null)
		{
			throw new ArgumentNullException("fileService");
		}
		_fileService = fileService;
		if (formBrowser == null)
		{
			throw new ArgumentNullException("formBrowser");
		}
		frmBrowser = formBrowser;
	}

	public bool HandleFamilyLoading(UIApplication uiApp, List<TelnoBex.Classes.ProductNew> selectedLowProducts)
	{
		return HandleFamilyLoadingInternal(uiApp, selectedLowProducts);
	}

	public bool IsElementVisible(Element element, View view)
	{
		return IsElementVisibleInternal(element, view);
	}

	public Family LoadFamily(Document document, string familyPath, bool overwrite = false)
	{
		return LoadFamilyInternal(document, familyPath, overwrite);
	}

	public FamilySymbol GetFamilySymbolByName(Document document, string familyName, string symbolName)
	{
		return GetFamilySymbolByNameInternal(document, familyName, symbolName);
	}

	public FamilyInstance PlaceFamilyInstance(Document document, FamilySymbol familySymbol, XYZ location, View view)
	{
		return PlaceFamilyInstanceInternal(document, familySymbol, location, view);
	}

	public void HandleDocumentClosingWhileCommandActive(object sender, DocumentClosingEventArgs e)
	{
		HandleDocumentClosingWhileCommandActiveInternal(sender, e);
	}

	public bool UpdateProductFamily(Document document, TelnoBex.Classes.ProductNew sourceProduct, TelnoBex.Classes.ProductNew targetProduct, string localDirectory)
	{
		return UpdateProductFamilyInternal(document, sourceProduct, targetProduct, localDirectory);
	}

	public Dictionary<string, object> GetProductFamilyStatistics(Document document)
	{
		return GetProductFamilyStatisticsInternal(document);
	}

	/// <summary>
	/// errorMessages is a fresh list on each call. The internal method appends to it when a
	/// product's file can't be found or its placement fails in the PlaceSelected modes, and the
	/// download service receives the same list by ref.
	/// </summary>
	public void HandleFamilyLoadingComplete(ExternalCommandData commandData, BindingList<TelnoBex.Classes.ProductNew> selectedTopProducts, PelteDex.Method method, bool showSubTypesSelection, bool loadFamilyIfNotLoaded, string tempDirectory, out List<string> errorMessages)
	{
		errorMessages = new List<string>();
		HandleFamilyLoadingCompleteInternal(commandData, selectedTopProducts, method, showSubTypesSelection, loadFamilyIfNotLoaded, tempDirectory, ref errorMessages);
	}

	public bool IsHiddenElementOrCategory(Element element, View view)
	{
		return IsHiddenElementOrCategoryInternal(element, view);
	}

	public void HandleDocumentClosing(ExternalCommandData commandData, DocumentClosingEventArgs e, Form form)
	{
		HandleDocumentClosingInternal(commandData, e, form);
	}

	public bool LoadFamilySymbol(Document document, string familyPath, string symbolName, out FamilySymbol familySymbol)
	{
		return LoadFamilySymbolInternal(document, familyPath, symbolName, out familySymbol);
	}

	public List<string> GetSymbolNamesFromFile(string filePath)
	{
		return GetSymbolNamesFromFileInternal(filePath);
	}

	public void PlaceElementType(ExternalCommandData commandData, ElementType type, TelnoBex.Classes.ProductNew product, ref FormWindowState lastWindowState, ref bool waitingToBePlacedForFirstTime)
	{
		PlaceElementTypeInternal(commandData, type, product, ref lastWindowState, ref waitingToBePlacedForFirstTime);
	}

	public void PlaceMultipleFamilyInstances(ExternalCommandData commandData, FamilySymbol familySymbol, Form form, ref XYZ placementLocation, ref XYZ lastPoint, ref int vertPicks)
	{
		PlaceMultipleFamilyInstancesInternal(commandData, familySymbol, form, ref placementLocation, ref lastPoint, ref vertPicks);
	}

	/// <summary>
	/// Reports only whether an active document is reachable: true when uiApp, its ActiveUIDocument
	/// and that document are all non-null, and false otherwise or if any property access throws.
	/// </summary>
	private bool HandleFamilyLoadingInternal(UIApplication uiApp, List<TelnoBex.Classes.ProductNew> selectedLowProducts)
	{
		try
		{
			return ((uiApp == null) ? null : uiApp.ActiveUIDocument?.Document) != null;
		}
		catch (Exception)
		{
			return false;
		}
	}

	/// <summary>
	/// Processes products in order under one transaction handle. For each product it resolves the
	/// archive, loads symbols or the whole family with OverwriteAllFamiliesLoadOptions, and places
	/// according to method. Place posts a Revit placement request. PlaceSelected creates one
	/// instance per product on a 10 m grid, and PlaceSelectedAllTypes creates one instance of every
	/// type of each product's family. Failures are recorded in errors rather than returned.
	/// </summary>
	private void HandleFamilyLoadingCompleteInternal(ExternalCommandData commandData, BindingList<TelnoBex.Classes.ProductNew> selectedTopProducts, PelteDex.Method method, bool showSubTypesSelection, bool loadFamilyIfNotLoaded, string tempDirectory, ref List<string> errors)
	{
		ILog logger = null;
		Transaction val = null;
		try
		{
			// Without an open document there is nothing to load into, so the call returns with
			// errors untouched.
			if (commandData.Application.ActiveUIDocument == null)
			{
				return;
			}
			val = new Transaction(commandData.Application.ActiveUIDocument.Document);
			try
			{
				bool loaded = false;
				logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()!.DeclaringType);
				val.Start("Place Family");
				if (logger != null)
				{
					logger.Info("Place Family");
				}
				// When loadFamilyIfNotLoaded is false, every product is fetched through the
				// download service up front. The loop below still resolves each file through
				// GetRevitFileFromFamilyProduct, which calls the download service only when the
				// archive is not already on disk.
				if (!loadFamilyIfNotLoaded)
				{
					if (logger != null)
					{
						logger.Info("**********************************************************************************");
					}
					IEnumerator<TelnoBex.Classes.ProductNew> enumerator = selectedTopProducts.GetEnumerator();
					try
					{
						while (enumerator.MoveNext())
						{
							TelnoBex.Classes.ProductNew productNew = enumerator.Current;
							_downloadService.GetOrDownloadLocalRevitFiles(productNew, null, tempDirectory, ref errors);
						}
					}
					finally
					{
						enumerator?.Dispose();
					}
				}
				// xYZ is the next placement point, xYZ2 the first picked point, and num counts
				// grid placements across products. These live outside the product loop, so only
				// the first product placed in a PlaceSelected mode prompts for a pick, and later
				// products continue the same grid.
				XYZ xYZ = null;
				XYZ xYZ2 = null;
				int num = 1;
				foreach (TelnoBex.Classes.ProductNew product in selectedTopProducts)
				{
					try
					{
						if (logger != null)
						{
							logger.Info(product?.FamilyName ?? string.Empty);
						}
						FamilySymbol fs = null;
						Family fam = null;
						// Returns the archive path, or string.Empty when building it throws. An
						// empty path makes the .rfa check below fail, so the product lands in the
						// error branch.
						string text = GetRevitFileFromFamilyProduct(product, tempDirectory, ref errors);
						List<string> list = new List<string>();
						// The symbol list is a sibling of the archive: the whole path is
						// lower-cased and .zip becomes .rfa, so C:\Temp\X\Door.zip is looked for
						// as c:\temp\x\door.rfa. The Load calls below receive text, the archive
						// path, not this file.
						string text2 = text.ToLower().Replace(".zip", ".rfa");
						bool flag = File.Exists(text2);
						OverwriteAllFamiliesLoadOptions val2 = new OverwriteAllFamiliesLoadOptions();
						if (flag)
						{
							// The list file is read as ISO-8859-1. Its first line supplies the
							// separator (that line's first character), and every later line
							// contributes the text before the first separator as a symbol name. A
							// line without the separator contributes the whole line.
							StreamReader streamReader = new StreamReader(text2, Encoding.GetEncoding("iso8859-1"), detectEncodingFromByteOrderMarks: true);
							string separator = streamReader.ReadLine();
							while (!streamReader.EndOfStream)
							{
								string line = streamReader.ReadLine();
								string[] array = line.Split(separator.ToCharArray()[0], StringSplitOptions.None);
								list.Add(array[0]);
							}
							streamReader.Close();
							if (list.Count > 0)
							{
								// With sub-type selection and several names, the user chooses the
								// symbols, and with exactly one name that symbol is loaded.
								// Without sub-type selection, or with an empty list, the whole
								// family is loaded instead.
								if (showSubTypesSelection)
								{
									if (list.Count > 1)
									{
										// A null or empty selection, from a cancelled dialog or
										// nothing chosen, falls back to loading only the first
										// listed symbol.
										List<string> selectedNames = ViewAndSelectSubTypes(list, product.Name);
										if (selectedNames != null && selectedNames.Count > 0)
										{
											// Each chosen symbol is loaded in turn, so fs and
											// loaded end up reflecting only the last load.
											foreach (string symbolName in selectedNames)
											{
												Dictionary<string, string> properties = new Dictionary<string, string>
												{
													{
														"Family",
														Path.GetFileNameWithoutExtension(text)
													},
													{
														"Symbol",
														symbolName
													},
													{
														"ProductId",
														(product == null) ? null : product.Id.ToString()
													},
													{
														"ProductName",
														product?.Name
													}
												};
												// Every load branch passes the same four properties
												// to Telemetry.bly before its load call: archive
												// file name without extension, symbol, product id
												// and product name.
												Telemetry.bly(StringTable.bwk(-1962545276), MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + StringTable.bwk(-1962646660) + MethodBase.GetCurrentMethod()?.Name, properties, null);
												loaded = commandData.Application.ActiveUIDocument.Document.LoadFamilySymbol(text, symbolName.Trim(), val2, out fs);
											}
										}
										else
										{
											loaded = commandData.Application.ActiveUIDocument.Document.LoadFamilySymbol(text, list.First().Trim(), val2, out fs);
										}
									}
									else if (list.FirstOrDefault() != null)
									{
										Dictionary<string, string> properties = new Dictionary<string, string>
										{
											{
												"Family",
												Path.GetFileNameWithoutExtension(text)
											},
											{
												"Symbol",
												list.FirstOrDefault()
											},
											{
												"ProductId",
												(product == null) ? null : product.Id.ToString()
											},
											{
												"ProductName",
												product?.Name
											}
										};
										Telemetry.bly(StringTable.bwk(-1962545276), MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + StringTable.bwk(-1962646660) + MethodBase.GetCurrentMethod()?.Name, properties, null);
										loaded = commandData.Application.ActiveUIDocument.Document.LoadFamilySymbol(text, list.FirstOrDefault()?.Trim(), val2, out fs);
									}
									else
									{
										Dictionary<string, string> properties = new Dictionary<string, string>
										{
											{
												"Family",
												Path.GetFileNameWithoutExtension(text)
											},
											{
												"Symbol",
												string.Empty
											},
											{
												"ProductId",
												(product == null) ? null : product.Id.ToString()
											},
											{
												"ProductName",
												product?.Name
											}
										};
										Telemetry.bly(StringTable.bwk(-1962545276), MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + StringTable.bwk(-1962646660) + MethodBase.GetCurrentMethod()?.Name, properties, null);
										loaded = commandData.Application.ActiveUIDocument.Document.LoadFamily(text, val2, out fam);
									}
								}
								else
								{
									Dictionary<string, string> properties = new Dictionary<string, string>
									{
										{
											"Family",
											Path.GetFileNameWithoutExtension(text)
										},
										{
											"Symbol",
											string.Empty
										},
										{
											"ProductId",
											(product == null) ? null : product.Id.ToString()
										},
										{
											"ProductName",
											product?.Name
										}
									};
									Telemetry.bly(StringTable.bwk(-1962545276), MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + StringTable.bwk(-1962646660) + MethodBase.GetCurrentMethod()?.Name, properties, null);
									loaded = commandData.Application.ActiveUIDocument.Document.LoadFamily(text, val2, out fam);
								}
							}
							else
							{
								Dictionary<string, string> properties = new Dictionary<string, string>
								{
									{
										"Family",
										Path.GetFileNameWithoutExtension(text)
									},
									{
										"Symbol",
										string.Empty
									},
									{
										"ProductId",
										(product == null) ? null : product.Id.ToString()
									},
									{
										"ProductName",
										product?.Name
									}
								};
								Telemetry.bly(StringTable.bwk(-1962545276), MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + StringTable.bwk(-1962646660) + MethodBase.GetCurrentMethod()?.Name, properties, null);
								loaded = commandData.Application.ActiveUIDocument.Document.LoadFamily(text, val2, out fam);
							}
						}
						else
						{
							// With no list file the product is reported in errors and nothing is
							// loaded, so fs and fam stay null and none of the placement branches
							// below run for it.
							try
							{
								if (logger != null)
								{
									logger.Info("Could not locate product family file. Creating a New Family: [" + product.Name + "]" + Environment.NewLine + "APath: [" + text2);
								}
								errors.Add("Could not locate product family file. Creating a New Family: [" + product.Name + "]" + Environment.NewLine + "APath: [" + text2);
							}
							catch (Exception ex1)
							{
								if (logger != null)
								{
									logger.Error(ex1.Message ?? string.Empty);
								}
							}
						}
						// A whole-family load yields no symbol, so the first symbol of the loaded
						// family becomes fs for placement.
						if (fam != null)
						{
							ElementId val3 = fam.GetFamilySymbolIds().FirstOrDefault();
							fs = fam.Document.GetElement(val3) as FamilySymbol;
						}
						if (method == PelteDex.Method.Place && fs != null)
						{
							// Commits the loads made so far and reopens a transaction with the
							// same name before the placement request is posted. When the load
							// returned false, nothing is committed here.
							if (loaded)
							{
								val.Commit();
								val.Start("Place Family");
							}
							AppDomain currentDomain = AppDomain.CurrentDomain;
							// From here on, any unhandled exception in the app domain is also
							// logged by OnUnhandledException.
							currentDomain.UnhandledException += OnUnhandledException;
							// closingHandler cancels a cancellable document close and has no form
							// to close. It is attached only around the
							// PostRequestForElementTypePlacement call and is removed on both the
							// normal and the failure path.
							EventHandler<DocumentClosingEventArgs> closingHandler = (sender, args) => HandleDocumentClosingInternal(commandData, args, null);
							try
							{
								// A hidden type is reported to the user and skipped. That is not
								// added to errors, and the loop moves on to the next product.
								if (IsHiddenElementOrCategory(fs, commandData.Application.ActiveUIDocument.ActiveView))
								{
									XtraMessageBox.Show("This product family is hidden in the current view and cannot be placed.", "Value warning", MessageBoxButtons.OK, MessageBoxIcon.Information);
								}
								else
								{
									commandData.Application.Application.DocumentClosing += closingHandler;
									FamilySymbol familySymbol = fs;
									Dictionary<string, string> properties = new Dictionary<string, string>
									{
										{
											"Family",
											familySymbol?.FamilyName
										},
										{
											"Symbol",
											familySymbol?.Name
										},
										{
											"ProductId",
											(product == null) ? null : product.Id.ToString()
										},
										{
											"ProductName",
											product?.Name
										}
									};
									Telemetry.bly("Before PostRequestForElementTypePlacement", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + StringTable.bwk(-1962646660) + MethodBase.GetCurrentMethod()?.Name, properties, null);
									commandData.Application.ActiveUIDocument.PostRequestForElementTypePlacement(familySymbol);
									commandData.Application.Application.DocumentClosing -= closingHandler;
								}
							}
							catch (AccessViolationException ex2)
							{
								if (logger != null)
								{
									logger.Error(ex2.Message ?? string.Empty);
								}
								commandData.Application.Application.DocumentClosing -= closingHandler;
								throw ex2;
							}
							catch (Exception ex5)
							{
								if (logger != null)
								{
									logger.Error(ex5.Message ?? string.Empty);
								}
								commandData.Application.Application.DocumentClosing -= closingHandler;
								throw ex5;
							}
						}
						else
						{
							if (method == PelteDex.Method.PlaceSelected && fs != null)
							{
								try
								{
									if (IsHiddenElementOrCategoryInternal(fs, commandData.Application.ActiveUIDocument.ActiveView))
									{
										XtraMessageBox.Show("This product family is hidden in the current view and cannot be placed.", "Value warning", MessageBoxButtons.OK, MessageBoxIcon.Information);
										// Commits before returning so the loads already made stay
										// in the document; any remaining products are skipped.
										val.Commit();
										return;
									}
									if (commandData.Application.ActiveUIDocument.CanPlaceElementType(fs))
									{
										// Only the first placeable product prompts for a point.
										// Cancelling the pick is swallowed by the empty catch,
										// which leaves xYZ null and ends the whole method at the
										// next check.
										if (xYZ == null)
										{
											frmBrowser.Hide();
											try
											{
												xYZ2 = (xYZ = commandData.Application.ActiveUIDocument.Selection.PickPoint("Please pick a point to place the element"));
											}
											catch
											{
											}
											frmBrowser.Show();
										}
										if (xYZ == null)
										{
											return;
										}
										fs.Activate();
										// The overload depends on placement type. Level-based
										// families use the active view's GenLevel when it has one,
										// view-based families go into the active view, and every
										// other type uses the point-only non-structural overload.
										if (fs.Family.FamilyPlacementType == FamilyPlacementType.OneLevelBased)
										{
											Level genLevel = commandData.Application.ActiveUIDocument.Document.ActiveView.GenLevel;
											if (genLevel != null)
											{
												commandData.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(xYZ, fs, genLevel, StructuralType.NonStructural);
											}
											else
											{
												commandData.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(xYZ, fs, StructuralType.NonStructural);
											}
										}
										else if (fs.Family.FamilyPlacementType == FamilyPlacementType.ViewBased)
										{
											commandData.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(xYZ, fs, commandData.Application.ActiveUIDocument.Document.ActiveView);
										}
										else
										{
											commandData.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(xYZ, fs, StructuralType.NonStructural);
										}
										// Processes pending Windows Forms messages after each
										// instance is created.
										System.Windows.Forms.Application.DoEvents();
										// 32.808398950131235 ft is 10000 mm / 304.8 mm per foot,
										// or 10 m in Revit's internal feet. Each placement steps
										// 10 m in X, and when num is a multiple of 10 the point
										// first resets to the first pick plus (num/10)×10 m in Y.
										// From pick P, num 1 to 10 place at P plus 0 to 9 times 10
										// m in X, and the eleventh lands at P+(10 m, 10 m).
										if (num % 10 == 0)
										{
											xYZ = xYZ2.Add(new XYZ(0.0, (double)(num / 10) * 10000.0 / 304.8, 0.0));
										}
										xYZ = xYZ.Add(new XYZ(32.808398950131235, 0.0, 0.0));
										num++;
									}
								}
								catch (AccessViolationException ex9)
								{
									// Both catches pass the exception to the per-product catch,
									// which records it in errors and continues with the next
									// product.
									throw ex9;
								}
								catch (Exception ex10)
								{
									throw ex10;
								}
							}
							// Places one instance of every type in fs's family, stacked in +Y from
							// the current grid point, using the same placement-type rules as
							// above.
							if (method == PelteDex.Method.PlaceSelectedAllTypes && fs != null)
							{
								try
								{
									if (IsHiddenElementOrCategory(fs, commandData.Application.ActiveUIDocument.ActiveView))
									{
										XtraMessageBox.Show("This product family is hidden in the current view and cannot be placed.", "Value warning", MessageBoxButtons.OK, MessageBoxIcon.Information);
										return;
									}
									if (commandData.Application.ActiveUIDocument.CanPlaceElementType(fs))
									{
										if (xYZ == null)
										{
											frmBrowser.Hide();
											try
											{
												xYZ2 = (xYZ = commandData.Application.ActiveUIDocument.Selection.PickPoint("Please pick a point to place the element"));
											}
											catch
											{
											}
											frmBrowser.Show();
										}
										if (xYZ == null)
										{
											return;
										}
										int num2 = 0;
										foreach (ElementId familySymbolId in fs.Family.GetFamilySymbolIds())
										{
											FamilySymbol val4 = commandData.Application.ActiveUIDocument.Document.GetElement(familySymbolId) as FamilySymbol;
											if (val4 == null)
											{
												continue;
											}
											num2++;
											// num2 counts only symbols that resolved, so the k-th
											// type lands k×10 m in +Y from xYZ, and even the first
											// sits 10 m from the grid point.
											XYZ val5 = xYZ + new XYZ(0.0, (double)num2 * 10000.0 / 304.8, 0.0);
											val4.Activate();
											if (fs.Family.FamilyPlacementType == FamilyPlacementType.OneLevelBased)
											{
												Level genLevel2 = commandData.Application.ActiveUIDocument.Document.ActiveView.GenLevel;
												if (genLevel2 != null)
												{
													commandData.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(val5, val4, genLevel2, StructuralType.NonStructural);
												}
												else
												{
													commandData.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(val5, val4, StructuralType.NonStructural);
												}
											}
											else if (fs.Family.FamilyPlacementType == FamilyPlacementType.ViewBased)
											{
												commandData.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(val5, val4, commandData.Application.ActiveUIDocument.Document.ActiveView);
											}
											else
											{
												commandData.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(val5, val4, StructuralType.NonStructural);
											}
											System.Windows.Forms.Application.DoEvents();
										}
										// The row reset here uses 100000/304.8 ft, or 100 m in Y
										// per completed group of ten products, while X still steps
										// 10 m per product.
										if (num % 10 == 0)
										{
											xYZ = xYZ2.Add(new XYZ(0.0, (double)(num / 10) * 100000.0 / 304.8, 0.0));
										}
										xYZ = xYZ.Add(new XYZ(32.808398950131235, 0.0, 0.0));
										num++;
									}
								}
								catch (AccessViolationException ex11)
								{
									throw ex11;
								}
								catch (Exception ex12)
								{
									throw ex12;
								}
							}
						}
					}
					catch (Exception ex)
					{
						// In the two PlaceSelected modes a failing product is logged and added to
						// errors and the loop continues. In any other mode the exception leaves
						// the loop and reaches the catch below.
						if (method != PelteDex.Method.PlaceSelected && method != PelteDex.Method.PlaceSelectedAllTypes)
						{
							throw;
						}
						string text3 = product?.FamilyName + " ERROR: " + ex.Message;
						if (logger != null)
						{
							logger.Info(text3);
						}
						errors.Add("Could not locate product family file. Creating a New Family: [" + product?.Name + " - " + ex.Message);
					}
				}
				// Commits whatever the loop left started, including a transaction reopened in
				// Place mode.
				if (val.HasStarted())
				{
					val.Commit();
				}
			}
			catch (Exception)
			{
				// An exception escaping the loop still commits the started transaction and is not
				// rethrown, so the caller learns only what was added to errors.
				if (val.HasStarted())
				{
					val.Commit();
				}
			}
			finally
			{
				// The transaction is disposed on every way out, including the early returns inside
				// the loop.
				val?.Dispose();
			}
		}
		catch (Exception)
		{
			// Rethrows failures raised before the inner try, such as a null commandData.
			throw;
		}
	}

	private bool CanPlaceElementType(IEnumerable<string> names)
	{
		if (names == null || !names.Any())
		{
			return true;
		}
		string first = names.First();
		return names.All((string name) => name.Equals(first, StringComparison.OrdinalIgnoreCase));
	}

	/// <summary>
	/// Shows frmSelectSymbol modally and returns the selected items as strings when it closes with
	/// OK, which may be an empty list. It returns null when the dialog closes any other way, and a
	/// one-item list holding the first name if showing the dialog throws.
	/// </summary>
	private List<string> ViewAndSelectSubTypes(List<string> subTypesNames, string type)
	{
		List<string> list = new List<string>();
		try
		{
			list = new List<string>();
			using frmSelectSymbol val = new frmSelectSymbol(subTypesNames, type);
			// The process's main window handle is wrapped in Win32WindowWrapper because ShowDialog
			// takes an IWin32Window owner.
			IntPtr handle = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
			Win32WindowWrapper owner = new Win32WindowWrapper(handle);
			if (DialogResult.OK == val.ShowDialog(owner))
			{
				foreach (object selectedItem in val.Symbols.SelectedItems)
				{
					list.Add(selectedItem?.ToString());
				}
				return list;
			}
		}
		catch (Exception)
		{
			return new List<string> { subTypesNames?.FirstOrDefault() };
		}
		return null;
	}

	/// <summary>
	/// An element counts as visible only if it is not hidden in the view and neither its category
	/// nor any parent category is invisible; the walk up Parent stops at the first invisible one.
	/// Any exception counts as not visible.
	/// </summary>
	private bool IsElementVisibleInternal(Element element, View activeView)
	{
		try
		{
			bool flag = element.IsHidden(activeView);
			if (!flag)
			{
				for (Category val = element.Category; val != null && !flag; val = val.Parent)
				{
					flag = !val.get_Visible(activeView);
				}
			}
			return !flag;
		}
		catch (Exception)
		{
			return false;
		}
	}

	/// <summary>
	/// The negation of IsElementVisibleInternal on normal paths, except that exceptions, for
	/// example from a null element, reach the caller instead of becoming a result.
	/// </summary>
	private bool IsHiddenElementOrCategoryInternal(Element element, View activeView)
	{
		bool flag = element.IsHidden(activeView);
		if (!flag)
		{
			for (Category val = element.Category; val != null && !flag; val = val.Parent)
			{
				flag = !val.get_Visible(activeView);
			}
		}
		return flag;
	}

	/// <summary>
	/// Returns the loaded Family when LoadFamily reports success, and null when it reports false or
	/// throws. The options object decides how an already-present family is treated.
	/// </summary>
	private Family LoadFamilyInternal(Document doc, string familyPath, bool overwrite)
	{
		try
		{
			Family val = null;
			OverwriteAllFamiliesLoadOptions val2 = new OverwriteAllFamiliesLoadOptions();
			if (doc.LoadFamily(familyPath, val2, out val))
			{
				return val;
			}
			return null;
		}
		catch (Exception)
		{
			return null;
		}
	}

	/// <summary>
	/// Scans every FamilySymbol in the document and returns the first whose family name and type
	/// name both match, case-insensitively. Returns null when none matches or the scan throws.
	/// </summary>
	private FamilySymbol GetFamilySymbolByNameInternal(Document doc, string familyName, string symbolName)
	{
		try
		{
			IEnumerable<FamilySymbol> enumerable = new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>();
			return enumerable.FirstOrDefault((FamilySymbol fs) => fs.FamilyName.Equals(familyName, StringComparison.OrdinalIgnoreCase) && fs.Name.Equals(symbolName, StringComparison.OrdinalIgnoreCase));
		}
		catch (Exception)
		{
			return null;
		}
	}

	/// <summary>
	/// Activates an inactive symbol first, since Revit requires an active symbol before instances
	/// of it are created. Then places it at location with the point-only non-structural overload,
	/// returning null on any failure.
	/// </summary>
	private FamilyInstance PlaceFamilyInstanceInternal(Document doc, FamilySymbol symbol, XYZ location, View view)
	{
		try
		{
			if (!symbol.IsActive)
			{
				symbol.Activate();
			}
			return doc.Create.NewFamilyInstance(location, symbol, StructuralType.NonStructural);
		}
		catch (Exception)
		{
			return null;
		}
	}

	/// <summary>
	/// Cancels the close when Revit allows it and lets a non-cancellable close proceed. Any error
	/// is ignored, so this event handler never throws back into Revit.
	/// </summary>
	private void HandleDocumentClosingWhileCommandActiveInternal(object sender, DocumentClosingEventArgs e)
	{
		try
		{
			if (e.Cancellable)
			{
				e.Cancel();
			}
		}
		catch (Exception)
		{
		}
	}

	private bool UpdateProductFamilyInternal(Document doc, TelnoBex.Classes.ProductNew sourceProduct, TelnoBex.Classes.ProductNew targetProduct, string localDirectory)
	{
		try
		{
			bool result = true;
			return result;
		}
		catch (Exception)
		{
			return false;
		}
	}

	/// <summary>
	/// Counts every Family and every FamilyInstance in the document, whatever their source, and
	/// lists the family names under TotalProductFamilies, TotalProductFamilyInstances and
	/// ProductFamilyNames. Any failure gives an empty dictionary rather than partial counts.
	/// </summary>
	private Dictionary<string, object> GetProductFamilyStatisticsInternal(Document doc)
	{
		try
		{
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			List<Family> list = new FilteredElementCollector(doc).OfClass(typeof(Family)).Cast<Family>()
				.ToList();
			List<FamilyInstance> list2 = new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>()
				.ToList();
			dictionary["TotalProductFamilies"] = list.Count;
			dictionary["TotalProductFamilyInstances"] = list2.Count;
			dictionary["ProductFamilyNames"] = list.Select((Family f) => f.Name).ToList();
			return dictionary;
		}
		catch (Exception)
		{
			return new Dictionary<string, object>();
		}
	}

	/// <summary>
	/// Cancels a cancellable close and closes form when one is given. The Place branch above uses
	/// it with a null form.
	/// </summary>
	private void HandleDocumentClosingInternal(ExternalCommandData commandData, DocumentClosingEventArgs e, Form form)
	{
		if (e.Cancellable)
		{
			e.Cancel();
		}
		commandData.Application.Idling -= delegate(object? sender, IdlingEventArgs args)
		{
		};
		if (form != null)
		{
			form.Close();
		}
	}

	/// <summary>
	/// Builds the expected archive path under tempDirectory. A missing trailing backslash is added,
	/// so C:\Temp becomes C:\Temp\, followed by a StringTable.bwk segment, ProductSystem, a
	/// backslash, and Files.Filename with .zip. An existing file is returned as is, otherwise the
	/// download service's result; any exception, such as a null product or Files, gives
	/// string.Empty.
	/// </summary>
	private string GetRevitFileFromFamilyProduct(TelnoBex.Classes.ProductNew product, string tempDirectory, ref List<string> errors)
	{
		try
		{
			if (!tempDirectory.EndsWith("\\"))
			{
				tempDirectory += "\\";
			}
			string text = $"{tempDirectory}{StringTable.bwk(-1962582756)}{product.ProductSystem}\\{product.Files.Filename}.zip";
			if (!File.Exists(text))
			{
				return _downloadService.GetOrDownloadLocalRevitFiles(product, null, tempDirectory, ref errors);
			}
			return text;
		}
		catch
		{
			return string.Empty;
		}
	}

	private bool LoadFamilySymbolInternal(Document doc, string familyPath, string symbolName, out FamilySymbol familySymbol)
	{
		// familySymbol is set to null before the try, so it is defined even when loading throws.
		// The symbol name is trimmed the same way the list-file names are trimmed in
		// HandleFamilyLoadingCompleteInternal.
		familySymbol = null;
		try
		{
			OverwriteAllFamiliesLoadOptions val = new OverwriteAllFamiliesLoadOptions();
			return doc.LoadFamilySymbol(familyPath, symbolName.Trim(), val, out familySymbol);
		}
		catch (Exception)
		{
			return false;
		}
	}

	/// <summary>
	/// Reads the same list-file format as HandleFamilyLoadingCompleteInternal: the lower-cased .rfa
	/// sibling of the path, its first line's first character as separator, and the first field of
	/// every later line as a name. A missing file or an empty first line gives an empty list, and
	/// an error mid-read keeps the names already read.
	/// </summary>
	private List<string> GetSymbolNamesFromFileInternal(string path)
	{
		List<string> list = new List<string>();
		try
		{
			string text = path.ToLower().Replace(".zip", ".rfa");
			if (File.Exists(text))
			{
				StreamReader streamReader = new StreamReader(text, Encoding.GetEncoding("iso8859-1"), detectEncodingFromByteOrderMarks: true);
				char value = streamReader.ReadLine()[0];
				while (!streamReader.EndOfStream)
				{
					string text2 = streamReader.ReadLine();
					string[] array = text2.Split(value);
					list.Add(array[0]);
				}
				streamReader.Close();
			}
		}
		catch (Exception)
		{
		}
		return list;
	}

	/// <summary>
	/// Passes Family, Symbol, ProductId and ProductName to Telemetry.bly, then sets
	/// waitingToBePlacedForFirstTime before posting. The flag is therefore already true when the
	/// request is queued, and Revit runs the placement itself after control returns to it.
	/// </summary>
	private void PlaceElementTypeInternal(ExternalCommandData commandData, ElementType type, TelnoBex.Classes.ProductNew product, ref FormWindowState lastWindowState, ref bool waitingToBePlacedForFirstTime)
	{
		try
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>
			{
				{
					"Family",
					(type == null) ? null : type.FamilyName
				},
				{
					"Symbol",
					type?.Name
				},
				{
					"ProductId",
					(product == null) ? null : product.Id.ToString()
				},
				{
					"ProductName",
					product?.Name
				}
			};
			Telemetry.bly("Before PostRequestForElementTypePlacement", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + StringTable.bwk(-1962646660) + MethodBase.GetCurrentMethod()?.Name, dictionary, null);
			waitingToBePlacedForFirstTime = true;
			commandData.Application.ActiveUIDocument.PostRequestForElementTypePlacement(type);
		}
		catch (Exception)
		{
			throw;
		}
	}

	/// <summary>
	/// Each call places one instance, and the caller keeps placementLocation, lastPoint and
	/// vertPicks between calls. A call with a null placementLocation hides form and asks for a
	/// point; a cancelled pick leaves it null, and that call places nothing.
	/// </summary>
	private void PlaceMultipleFamilyInstancesInternal(ExternalCommandData commandData, FamilySymbol familySymbol, Form form, ref XYZ placementLocation, ref XYZ lastPoint, ref int vertPicks)
	{
		try
		{
			if (placementLocation == null)
			{
				if (form != null)
				{
					form.Hide();
				}
				try
				{
					lastPoint = (placementLocation = commandData.Application.ActiveUIDocument.Selection.PickPoint("Please pick a point to place the element"));
				}
				catch
				{
				}
				if (form != null)
				{
					form.Show();
				}
			}
			if (placementLocation != null)
			{
				familySymbol.Activate();
				// The instance goes at lastPoint, which equals the picked point on the first call.
				commandData.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(lastPoint, familySymbol, StructuralType.NonStructural);
				System.Windows.Forms.Application.DoEvents();
				// Same 10 m grid as PlaceSelected, counted by vertPicks: after placing, a multiple
				// of 10 resets lastPoint to placementLocation plus (vertPicks/10)×10 m in Y, then
				// X steps 10 m. From vertPicks 0, calls place at P, P+10 m, up to P+100 m in X,
				// and the twelfth lands at P+(10 m, 10 m).
				if (vertPicks % 10 == 0)
				{
					lastPoint = placementLocation.Add(new XYZ(0.0, (double)(vertPicks / 10) * 10000.0 / 304.8, 0.0));
				}
				lastPoint = lastPoint.Add(new XYZ(32.808398950131235, 0.0, 0.0));
				vertPicks++;
			}
		}
		catch (Exception)
		{
			throw;
		}
	}

	/// <summary>
	/// Writes the exception message to the console and logs it at error level through this class's
	/// logger.
	/// </summary>
	private void OnUnhandledException(object sender, UnhandledExceptionEventArgs args)
	{
		Exception ex = (Exception)args.ExceptionObject;
		Console.WriteLine("Unhandled Exception: " + ex.Message);
		ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		logger.Error(ex.Message ?? string.Empty);
	}

	/// <summary>
	/// Adapts a raw window handle to IWin32Window so it can serve as a dialog owner; the handle is
	/// only stored and returned.
	/// </summary>
	private sealed class Win32WindowWrapper : IWin32Window
	{
		private IntPtr handle;

		public Win32WindowWrapper(IntPtr handle)
		{
			this.handle = handle;
		}

		public IntPtr Handle
		{
			get
			{
				return handle;
			}
		}
	}
}
