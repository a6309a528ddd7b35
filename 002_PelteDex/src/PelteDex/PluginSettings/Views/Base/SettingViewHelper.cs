using System;
using System.ComponentModel;
using System.Windows.Forms;

using PelteDex.PluginSettings.Core.Models;

namespace PelteDex.PluginSettings.Views.Base
{
    /// <summary>
    /// Setting View들이 공통으로 사용하는 기능들을 제공하는 헬퍼 클래스
    /// SettingViews는 Form이 아닌 control<- 이것을 사용하는 헬퍼 클래스
    /// </summary>
    public class SettingViewHelper
    {
        #region Fields

        
        protected ISettingModel _settingModel;
        protected UserControl _view;
        /// <summary>
        /// While this is true, model events are swallowed so that loading values into the view does
        /// not report them as user edits or validation changes.
        /// </summary>
        protected bool _isLoading = false;

        #endregion

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="view">UserControl View 인스턴스</param>
        /// <param name="settingModel"></param>
        public SettingViewHelper(UserControl view, ISettingModel settingModel = null)
        {
            // The view is required, while the model is optional; without a model, the view never
            // reports changes and always validates as true.
            _view = view ?? throw new ArgumentNullException(nameof(view));
            _settingModel = settingModel;

            if (_settingModel != null)
            {
                // The subscriptions keep this helper reachable from the model until Dispose
                // removes them.
                _settingModel.SettingChanged += OnSettingModelChanged;
                _settingModel.PropertyChanged += OnSettingModelPropertyChanged;
            }
        }

        #region ISettingView 공통 구현

        public event EventHandler SettingsChanged;
        public event EventHandler ValidationStateChanged;

        public virtual bool HasUnsavedChanges => _settingModel?.HasChanges ?? false;

        public bool IsLoading => _isLoading;

        #endregion

        #region Model Event Handlers

        private void OnSettingModelChanged(object sender, EventArgs e)
        {
            if (!_isLoading)
            {
                OnSettingsChanged();
            }
        }

        private void OnSettingModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!_isLoading)
            {
                // Model의 유효성 상태가 변경되면 ValidationStateChanged 이벤트 발생
                if (e.PropertyName == "IsValid")
                {
                    OnValidationStateChanged();
                }
            }
        }

        #endregion

        #region 공통 이벤트 핸들러

        /// <summary>
        /// 설정 변경 이벤트 발생
        /// </summary>
        protected virtual void OnSettingsChanged()
        {
            SettingsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 유효성 상태 변경 이벤트 발생
        /// </summary>
        protected virtual void OnValidationStateChanged()
        {
            ValidationStateChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region 공통 설정 저장/검증 메서드

        // Loads the model from storage
        // and copies it into the view, with model events swallowed meanwhile.
        public virtual void LoadSettings(Action loadToViewAction)
        {
            _isLoading = true;
            try
            {
                _settingModel?.Load();
                loadToViewAction?.Invoke();
            }
            finally
            {
                _isLoading = false;
            }
        }

        // Resets the model to its defaults, shows them in the
        // view, then reports the change once.
        public virtual void ResetSettings(Action loadToViewAction)
        {
            _isLoading = true;
            try
            {
                _settingModel?.Reset();
                loadToViewAction?.Invoke();
            }
            finally
            {
                _isLoading = false;
            }
            OnSettingsChanged();
        }

        /// <summary>
        /// 설정을 저장합니다
        /// </summary>
        /// <param name="validateAction">검증 액션</param>
        /// <param name="saveToModelAction"></param>
        /// <example>
        /// 사용 예시:
        /// helper.SaveSettings(
        ///     validateAction: () => ValidateSettings(),
        ///     saveToModelAction: () => 
        ///     {
        ///         SaveToModel();
        ///     }
        /// );
        /// </example>
        public virtual void SaveSettings(Func<bool> validateAction, Action saveToModelAction)
        {
            // A missing model or a model without changes ends the save early, and the validation
            // and copy actions are not run.
            if (!(_settingModel?.HasChanges ?? false))
                return;

            // 검증
            var isValid = validateAction?.Invoke() ?? true;
            if (!isValid)
                return;

            // View 데이터를 Model에 저장
            saveToModelAction?.Invoke();

            // Model의 Save 호출
            _settingModel?.Save();
        }

        /// <summary>
        /// 설정을 검증합니다
        /// </summary>
        /// <param name="saveToModelAction">View 데이터를 Model에 저장하는 액션</param>
        /// <returns>검증 결과</returns>
        public virtual bool ValidateSettings(Action saveToModelAction)
        {
            return ValidateSettings(saveToModelAction, out _);
        }

        /// <summary>
        /// 설정을 검증합니다 (상세 메시지 포함)
        /// </summary>
        /// <param name="saveToModelAction">View 데이터를 Model에 저장하는 액션</param>
        /// <param name="validationMessage">검증 메시지</param>
        /// <returns>검증 결과</returns>
        public virtual bool ValidateSettings(Action saveToModelAction, out string validationMessage)
        {
            // View 데이터를 Model에 임시 저장 (검증용)
            saveToModelAction?.Invoke();

            if (_settingModel == null)
            {
                validationMessage = string.Empty;
                return true;
            }

            // Model의 유효성 검사 실행
            // SettingModelBase의 에러 메시지 정보가 있다면 활용
            if (_settingModel is SettingModelBase modelBase)
            {
                return modelBase.IsValidWithMessage(out validationMessage);
            }

            // 일반적인 ISettingModel의 경우
            validationMessage = _settingModel.IsValid ? string.Empty : "설정 값이 유효하지 않습니다 / The set value is not valid.";
            return _settingModel.IsValid;
        }

        #endregion

        #region Disposable

        /// <summary>
        /// This must be called when the view is torn down so that a long-lived model does not keep
        /// the helper and the view alive.
        /// </summary>
        public void Dispose()
        {
            if (_settingModel != null)
            {
                _settingModel.SettingChanged -= OnSettingModelChanged;
                _settingModel.PropertyChanged -= OnSettingModelPropertyChanged;
            }
        }

        #endregion
    }
}
