/*
 * Hosts a set of settings pages keyed by name and swaps them into one DevExpress panel. Each
 * page's settings are loaded lazily the first time it is shown. Registering a page subscribes to
 * its events, and the manager re-raises a page's setting changes as its own SettingsChanged.
 * ShowView, LoadAllViews and ClearLoadedViews all coordinate through _loadedViews, so a page loads
 * only once until that set is cleared. Bulk save and validation visit every page even when some
 * fail, then report the outcome. DisposeAllViews unsubscribes and releases every page and empties
 * all state, after which pages must be registered again.
 */
using PelteDex.PluginSettings.Core.Managers;
using PelteDex.PluginSettings.Views.Base;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// 视图管理器
/// 负责管理视图的注册、切换和生命周期
/// </summary>
internal sealed class SettingViewManager : IViewManager
{
    private readonly PanelControl _contentPanel;
    /// <summary>
    /// Keyed by each view's ViewName using the dictionary's default comparison, which is ordinal
    /// and case-sensitive.
    /// </summary>
    private readonly Dictionary<string, ISettingView> _views;
    /// <summary>
    /// Names of views whose LoadSettings has completed without throwing; later displays skip
    /// loading for these.
    /// </summary>
    private readonly HashSet<string> _loadedViews;
    private ISettingView _currentView;

    public SettingViewManager(PanelControl contentPanel)
    {
        _contentPanel = contentPanel ?? throw new ArgumentNullException(nameof(contentPanel));
        _views = new Dictionary<string, ISettingView>();
        _loadedViews = new HashSet<string>();
    }

    /// <summary>
    /// 当前显示的视图
    /// </summary>
    public ISettingView CurrentView => _currentView;

    /// <summary>
    /// 所有注册的视图
    /// </summary>
    public IEnumerable<ISettingView> AllViews => _views.Values.ToList();

    /// <summary>
    /// 是否有未保存的设置
    /// </summary>
    public bool HasUnsavedChanges => _views.Values.Any(v => v.HasUnsavedChanges);

    /// <summary>
    /// 视图变更事件
    /// </summary>
    public event EventHandler<ViewChangedEventArgs> ViewChanged;

    /// <summary>
    /// 设置变更事件
    /// </summary>
    public event EventHandler SettingsChanged;

    /// <summary>
    /// 注册视图
    /// </summary>
    /// <param name="view">视图实例</param>
    public void RegisterView(ISettingView view)
    {
        if (view == null)
            throw new ArgumentNullException(nameof(view));

        // Rejecting a duplicate keeps the first view; overwriting it would leave that view
        // subscribed to this manager with no entry through which DisposeAllViews could unsubscribe
        // it.
        if (_views.ContainsKey(view.ViewName))
            throw new ArgumentException($"{view.ViewName}：视图已注册");

        _views[view.ViewName] = view;
        
        // 订阅视图事件
        view.SettingsChanged += OnViewSettingsChanged;
        view.ValidationStateChanged += OnViewValidationStateChanged;
    }

    /// <summary>
    /// 显示指定视图
    /// </summary>
    /// <param name="viewName">视图名称</param>
    public void ShowView(string viewName)
    {
        // Null, empty or unregistered names are ignored silently, leaving the current view and the
        // panel unchanged.
        if (String.IsNullOrEmpty(viewName))
            return;

        if (!_views.TryGetValue(viewName, out var view))
            return;

        // Captured before _currentView changes, so the event can report both views; it is null on
        // the first display and equals view when the same page is shown again.
        var previousView = _currentView;

        // 清除当前内容面板
        _contentPanel.Controls.Clear();

        // 添加新视图
        var viewControl = view.ViewControl;
        viewControl.Dock = DockStyle.Fill;
        // The Controls.Clear call above only detaches the previous page and does not dispose it,
        // so the same control instance is re-added when its view is shown again.
        _contentPanel.Controls.Add(viewControl);

        _currentView = view;

        // 如果是第一次加载这个视图，加载设置
        if (!_loadedViews.Contains(viewName))
        {
            // If LoadSettings throws, the name is not recorded and ViewChanged is not raised,
            // although the page is already in the panel and current; the next ShowView retries the
            // load.
            view.LoadSettings();
            _loadedViews.Add(viewName);
        }

        // 触发视图变更事件
        ViewChanged?.Invoke(this, new ViewChangedEventArgs(previousView, view));
    }

    /// <summary>
    /// 保存所有视图的设置
    /// </summary>
    public void SaveAllViews()
    {
        Exception failure = null;
        foreach (var view in _views.Values)
        {
            try
            {
                // A failure in one page does not stop the remaining pages from saving; the first
                // failure is thrown to the caller once every page was tried.
                view.SaveSettings();
            }
            catch (Exception ex)
            {
                // 记下第一个错误，继续处理其他视图
                failure ??= ex;
            }
        }
        // With no views or no failures the method returns normally; exceptions after the first are
        // dropped.
        if (failure != null)
            throw failure;
    }

    /// <summary>
    /// 加载所有视图的设置
    /// </summary>
    public void LoadAllViews()
    {
        foreach (var view in _views.Values)
        {
            try
            {
                // A view that throws while loading is left out of _loadedViews, so ShowView will
                // try to load it again later.
                if (!_loadedViews.Contains(view.ViewName))
                {
                    view.LoadSettings();
                    _loadedViews.Add(view.ViewName);
                }
            }
            catch (Exception)
            {
                // 忽略错误，继续处理其他视图
            }
        }
    }

    /// <summary>
    /// 验证所有视图的设置
    /// </summary>
    /// <returns>是否所有视图都有效</returns>
    public bool ValidateAllViews()
    {
        // Discards the combined message and returns only the overall result.
        return ValidateAllViews(out _);
    }

    /// <summary>
    /// 验证所有视图的设置
    /// </summary>
    /// <param name="errorMessage">错误信息</param>
    /// <returns>是否所有视图都有效</returns>
    public bool ValidateAllViews(out string errorMessage)
    {
        var errors = new List<string>();

        foreach (var view in _views.Values)
        {
            try
            {
                // A false result with a blank message gets the generic text, and an exception
                // counts as a failure carrying its message, so one bad page never hides the
                // others.
                if (!view.ValidateSettings(out string viewError))
                {
                    if (!string.IsNullOrWhiteSpace(viewError))
                    {
                        errors.Add($"{view.ViewDisplayName}：{viewError}");
                    }
                    else
                    {
                        errors.Add($"{view.ViewDisplayName}：设置验证失败");
                    }
                }
            }
            catch (Exception ex)
            {
                errors.Add($"{view.ViewDisplayName}：验证过程中发生错误 - {ex.Message}");
            }
        }

        if (errors.Count > 0)
        {
            // For example, page "A" failing with "x" and page "B" failing with a blank message
            // give "A：x\r\nB：设置验证失败".
            errorMessage = string.Join("\r\n", errors);
            return false;
        }

        // On success the out value is an empty string rather than null.
        errorMessage = string.Empty;
        return true;
    }

    /// <summary>
    /// 处理视图设置变更事件
    /// </summary>
    private void OnViewSettingsChanged(object sender, EventArgs e)
    {
        // 触发管理器级别的设置变更事件
        SettingsChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// 处理视图验证状态变更事件
    /// </summary>
    private void OnViewValidationStateChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// 获取指定名称的视图
    /// </summary>
    /// <param name="viewName">视图名称</param>
    /// <returns>视图实例，如果不存在返回null</returns>
    public ISettingView GetView(string viewName)
    {
        // A null viewName makes TryGetValue throw ArgumentNullException, unlike ShowView, which
        // ignores it; HasView and ReloadView behave the same way.
        _views.TryGetValue(viewName, out var view);
        return view;
    }

    /// <summary>
    /// 检查视图是否已注册
    /// </summary>
    /// <param name="viewName">视图名称</param>
    /// <returns>是否已注册</returns>
    public bool HasView(string viewName)
    {
        return _views.ContainsKey(viewName);
    }

    /// <summary>
    /// 重新加载指定视图的设置
    /// </summary>
    /// <param name="viewName">视图名称</param>
    public void ReloadView(string viewName)
    {
        // Reloads any registered view, even one never shown, and neither reads nor updates
        // _loadedViews; an unregistered name does nothing.
        if (_views.TryGetValue(viewName, out var view))
        {
            view.LoadSettings();
        }
    }

    /// <summary>
    /// 清除所有视图的加载状态
    /// </summary>
    public void ClearLoadedViews()
    {
        // After clearing, each view loads its settings again on its next ShowView or LoadAllViews.
        _loadedViews.Clear();
    }

    /// <summary>
    /// 释放所有视图资源
    /// </summary>
    public void DisposeAllViews()
    {
        foreach (var view in _views.Values.ToList())
        {
            try
            {
                // 取消事件订阅
                view.SettingsChanged -= OnViewSettingsChanged;
                view.ValidationStateChanged -= OnViewValidationStateChanged;
                
                // 释放资源
                if (view is IDisposable disposable)
                {
                    disposable.Dispose();
                }
                else
                {
                    view.ViewControl?.Dispose();
                }
            }
            catch (Exception)
            {
                // 忽略错误，继续处理
            }
        }
        
        _views.Clear();
        _loadedViews.Clear();
        _currentView = null;
        
        // Clearing the panel last leaves it empty, and no view can be shown again until views are
        // registered anew.
        _contentPanel?.Controls.Clear();
    }
}
