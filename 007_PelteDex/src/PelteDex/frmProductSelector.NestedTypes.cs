/*
 * Holds the nested helper types of the product selector form. One async routine refreshes the
 * product grid on the UI thread, gives products without a config the offline config, groups the
 * products and hands the groups to doj. Another async routine builds a local file path and fetches
 * one file by one of three strategies. Three type converters let a property editor pick filter
 * values from the form's shared static lists or accept typed text. Small holder classes carry
 * captured values into product-matching predicates and UI callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using PelteDex.RenraBex;
using TelnoBex.Classes;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.WinExplorer;

namespace PelteDex;

public partial class frmProductSelector : RibbonForm
{
    private partial struct gz : IAsyncStateMachine
    {
        /// <summary>
        /// Has no await, so it runs to completion in a single call: refresh the grid, walk Products
        /// to fill missing configs, then complete the task with true only if the walk was not
        /// cancelled and the groups were passed to doj.
        /// </summary>
        void IAsyncStateMachine.MoveNext()
        {
            int state = dvn;
            bool result;
            try
            {
                gv closure = new gv();
                closure.dvc = dvp;
                closure.dvd = dvq;
                try
                {
                    // The grid belongs to the UI thread, so a call from another thread is
                    // marshalled through Invoke with the closure's callback instead of refreshing
                    // directly.
                    if (closure.dvc.InvokeRequired)
                    {
                        closure.dvc.Invoke(new MethodInvoker(closure.dve));
                    }
                    else
                    {
                        closure.dvc.RefreshDataSource();
                        closure.dvd.bys.RefreshData();
                    }
                    // GroupBy is deferred, so the groups are built only when doj enumerates them,
                    // after the loop below has filled in configs. The key selector delegate is
                    // created on first use and cached in the static field for later runs.
                    IEnumerable<IGrouping<string, ProductNew>> enumerable = frmProductSelector.Products.GroupBy(
                        frmProductSelector.gs.dsj ?? (frmProductSelector.gs.dsj = new Func<ProductNew, string>(frmProductSelector.gs.dsd.dts)));
                    bool cancelled = false;
                    IEnumerator<ProductNew> enumerator = frmProductSelector.Products.GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            ProductNew current = enumerator.Current;
                            // The bxu flag is checked before each product. Once it is set the loop
                            // stops, doj is skipped and the task completes with false.
                            if (closure.dvd.bxu)
                            {
                                cancelled = true;
                                break;
                            }
                            // Products that already have a config keep it, and nothing changes
                            // while no offline config is loaded.
                            if (current.Config == null && frmProductSelector.OfflineConfig != null)
                            {
                                current.Config = frmProductSelector.OfflineConfig;
                            }
                        }
                    }
                    finally
                    {
                        if (state < 0 && enumerator != null)
                        {
                            enumerator.Dispose();
                        }
                    }
                    if (cancelled)
                    {
                        result = false;
                    }
                    else
                    {
                        frmProductSelector.doj(enumerable, closure.dvd.bys);
                        // byg is cleared only on the success path. Cancellation and failures leave
                        // it as it was.
                        frmProductSelector.byg = false;
                        result = true;
                    }
                }
                catch (Exception)
                {
                    // Any failure in the refresh, the loop or doj becomes a false result rather
                    // than a faulted task.
                    result = false;
                }
            }
            catch (Exception exception)
            {
                // The inner catch-all already handles the work itself. This handler sees only
                // exceptions thrown before it, such as while creating the closure, and faults the
                // task with them.
                dvn = -2;
                dvo.SetException(exception);
                return;
            }
            dvn = -2;
            dvo.SetResult(result);
        }

        /// <summary>
        /// Forwards to the builder, which records the boxed machine when the struct is moved to the
        /// heap for an await.
        /// </summary>
        [DebuggerHidden]
        void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
        {
            dvo.SetStateMachine(stateMachine);
        }
    }

    /// <summary>
    /// Lets a property editor edit a Series as text. A typed string maps to the entry in seriesList
    /// whose value matches it, and the list itself supplies the drop-down choices.
    /// </summary>
    private sealed class SeriesConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value)
        {
            if (value is string)
            {
                foreach (Series series in frmProductSelector.seriesList)
                {
                    // == on strings is an ordinal, case-sensitive compare, so "A" does not select
                    // an entry whose value is "a". The first match in list order wins.
                    if (series.value == (string)value)
                    {
                        return series;
                    }
                }
            }
            // A string with no match is wrapped in a new Series that is not added to seriesList,
            // so the shared list does not grow from typed input.
            return new Series
            {
                value = (string)value
            };
        }

        public override StandardValuesCollection GetStandardValues(
            ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(
                (ICollection)frmProductSelector.seriesList);
        }

        /// <summary>
        /// Returning true makes the editor offer a drop-down. Exclusivity is not claimed, so free
        /// text still reaches ConvertFrom.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }

    /// <summary>
    /// Captures one product group so that dvs can pass its key to dor together with the LocalFolder
    /// setting and the form's bxq value. The task's result is whatever dor reports.
    /// </summary>
    private sealed class hb
    {
        public IGrouping<string, ProductNew> dvr;

        internal async Task<bool> dvs()
        {
            return await frmProductSelector.dor(
                dvr.Key,
                RenraBex.Settings.LocalFolder,
                frmProductSelector.bxq);
        }
    }

    /// <summary>
    /// Uses the same lookup-or-wrap rule as the Series converter, applied to Environments and
    /// environmentsList. An unmatched string yields a new Environments that stays outside the list.
    /// </summary>
    private sealed class EnvironmentsConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value)
        {
            if (value is string)
            {
                foreach (Environments environments in frmProductSelector.environmentsList)
                {
                    if (environments.value == (string)value)
                    {
                        return environments;
                    }
                }
            }
            return new Environments
            {
                value = (string)value
            };
        }

        public override StandardValuesCollection GetStandardValues(
            ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(
                (ICollection)frmProductSelector.environmentsList);
        }

        public override bool GetStandardValuesSupported(
            ITypeDescriptorContext context)
        {
            return true;
        }
    }

    /// <summary>
    /// Uses the same lookup-or-wrap rule as the other converters, applied to Types and typeList.
    /// The first entry whose value equals the typed string exactly is returned.
    /// </summary>
    private sealed class TypesConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value)
        {
            if (value is string)
            {
                foreach (Types types in frmProductSelector.typeList)
                {
                    if (types.value == (string)value)
                    {
                        return types;
                    }
                }
            }
            return new Types
            {
                value = (string)value
            };
        }

        public override StandardValuesCollection GetStandardValues(
            ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(
                (ICollection)frmProductSelector.typeList);
        }

        public override bool GetStandardValuesSupported(
            ITypeDescriptorContext context)
        {
            return true;
        }
    }

    /// <summary>
    /// Carries an exception and a wait form so that a callback can show the exception's message in
    /// a message box owned by that wait form.
    /// </summary>
    private sealed class hf
    {
        public Exception dvx;

        public WaitForm1 dvy;

        internal void dvz()
        {
            XtraMessageBox.Show(dvy, dvx.Message);
        }
    }

    /// <summary>
    /// Predicate holder that accepts a product only when both its Name and its ProductSystem equal
    /// those of the captured product. The Name check runs first and returns early on a mismatch.
    /// </summary>
    private sealed class hg
    {
        public ProductNew dwa;

        internal bool dwb(ProductNew product)
        {
            if (product.Name != dwa.Name)
            {
                return false;
            }
            return dwa.ProductSystem == product.ProductSystem;
        }
    }

    /// <summary>
    /// Both predicates apply the same rule against the one captured product: Name must match first,
    /// then ProductSystem.
    /// </summary>
    private sealed class hh
    {
        public ProductNew dwc;

        internal bool dwd(ProductNew product)
        {
            if (product.Name != dwc.Name)
            {
                return false;
            }
            return product.ProductSystem == dwc.ProductSystem;
        }

        internal bool dwe(ProductNew product)
        {
            if (product.Name != dwc.Name)
            {
                return false;
            }
            return product.ProductSystem == dwc.ProductSystem;
        }
    }

    /// <summary>
    /// Same two-field match as the other holders, exposed twice over one captured product.
    /// </summary>
    private sealed class hi
    {
        public ProductNew dwf;

        internal bool dwg(ProductNew product)
        {
            if (product.Name != dwf.Name)
            {
                return false;
            }
            return product.ProductSystem == dwf.ProductSystem;
        }

        internal bool dwh(ProductNew product)
        {
            if (product.Name != dwf.Name)
            {
                return false;
            }
            return product.ProductSystem == dwf.ProductSystem;
        }
    }

    /// <summary>
    /// Async state machine that fetches one file. dwk is the prefix of the local path, dwl is
    /// appended to both the URI and the local path, and dwm selects the first fetch strategy. The
    /// task completes with true or false rather than faulting.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    private struct hj : IAsyncStateMachine
    {
        public int dwi;

        public AsyncTaskMethodBuilder<bool> dwj;

        public string dwk;

        public string dwl;

        public bool dwm;

        private TaskAwaiter<bool> dwn;

        /// <summary>
        /// Any state other than 0 starts the work. State 0 resumes after the awaited fetch and only
        /// collects its result.
        /// </summary>
        void IAsyncStateMachine.MoveNext()
        {
            int state = dwi;
            bool result;
            try
            {
                try
                {
                    TaskAwaiter<bool> awaiter;
                    if (state != 0)
                    {
                        // Appends the k.jv(990990879) text to dwk only when it is missing, so the
                        // joins below do not double it. The updated value stays in the field.
                        if (!dwk.EndsWith(k.jv(990990879)))
                        {
                            dwk = dwk + k.jv(990990879);
                        }
                        Uri uri = new Uri(k.jv(990982068) + dwl);
                        string blobPath = k.jv(990982112);
                        // Path.GetTempFileName creates an empty file and returns its full path.
                        // Because that path is rooted, Path.Combine returns it unchanged.
                        string tempFile = Path.Combine(Path.GetTempPath(), Path.GetTempFileName());
                        // The blob path is written with forward slashes. Turning them into
                        // backslashes lets it be joined into a Windows file path.
                        blobPath = blobPath.Replace('/', '\\');
                        string localPath = dwk + blobPath + k.jv(990990879) + dwl;
                        localPath = localPath.Replace(k.jv(990982125), k.jv(990990879));
                        string directory = Path.GetDirectoryName(localPath);
                        // CreateDirectory also creates any missing parent folders, so the chosen
                        // fetch can write to localPath directly.
                        if (!Directory.Exists(directory))
                        {
                            Directory.CreateDirectory(directory);
                        }
                        // Strategy order: dwm selects dos, otherwise the UseClassicApi setting
                        // selects dot, otherwise the awaited c.jf call is used. Only the last path
                        // can suspend.
                        if (dwm)
                        {
                            result = frmProductSelector.dos(dwl, uri, localPath, tempFile);
                        }
                        else if (RenraBex.Settings.UseClassicApi)
                        {
                            result = frmProductSelector.dot(uri, localPath, tempFile);
                        }
                        else
                        {
                            awaiter = c.jf(k.jv(990982112), localPath, tempFile).GetAwaiter();
                            // If the awaited call is still running, the state is saved as 0
                            // together with the awaiter and the method returns. The builder calls
                            // MoveNext again once the call completes.
                            if (!awaiter.IsCompleted)
                            {
                                dwi = 0;
                                dwn = awaiter;
                                dwj.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                                return;
                            }
                            result = awaiter.GetResult();
                        }
                    }
                    else
                    {
                        awaiter = dwn;
                        // The stored awaiter is cleared and the state reset before GetResult, so a
                        // fault from the fetch is caught below as a false result.
                        dwn = default(TaskAwaiter<bool>);
                        dwi = -1;
                        result = awaiter.GetResult();
                    }
                }
                catch (Exception)
                {
                    result = false;
                }
            }
            catch (Exception exception)
            {
                dwi = -2;
                dwj.SetException(exception);
                return;
            }
            dwi = -2;
            dwj.SetResult(result);
        }

        [DebuggerHidden]
        void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
        {
            dwj.SetStateMachine(stateMachine);
        }
    }

    /// <summary>
    /// Pairs the form with a custom-draw event args so the drawing can run later as a callback that
    /// calls dom on that form.
    /// </summary>
    private sealed class hk
    {
        public frmProductSelector dwo;

        public WinExplorerViewCustomDrawItemEventArgs dwp;

        internal void dwq()
        {
            dwo.dom(dwp);
        }
    }

    /// <summary>
    /// Holds three filter choices for a property editor. Each property's converter lets the user
    /// pick from the shared lists or type text, and each backing field starts as a new instance
    /// rather than null.
    /// </summary>
    public class FilterSettings
    {
        private Environments environments = new Environments();

        private Series series = new Series();

        private Types types = new Types();

        [DefaultValue("")]
        [TypeConverter(typeof(EnvironmentsConverter))]
        public Environments Environments
        {
            get
            {
                return environments;
            }
            set
            {
                environments = value;
            }
        }

        [DefaultValue("")]
        [TypeConverter(typeof(SeriesConverter))]
        public Series Series
        {
            get
            {
                return series;
            }
            set
            {
                series = value;
            }
        }

        [DefaultValue("")]
        [TypeConverter(typeof(TypesConverter))]
        public Types Types
        {
            get
            {
                return types;
            }
            set
            {
                types = value;
            }
        }
    }

    /// <summary>
    /// Holds a captured GenericItem and Types value together so both are reachable through one
    /// object.
    /// </summary>
    private sealed class gq
    {
        public GenericItem dje_zSBZMFXA5CQUWNEC9TX3JZ_ejd;

        public Types dje_zXL48W4MD_ejd;
    }

    /// <summary>
    /// Holds a WinExplorerView and the product binding list together so code using one can reach
    /// the other.
    /// </summary>
    private sealed class gt
    {
        public WinExplorerView dux;

        public BindingList<ProductNew> duy;
    }
}
