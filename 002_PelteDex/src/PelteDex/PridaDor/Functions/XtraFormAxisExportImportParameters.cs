/*
 * Builds a checkable grid of family-instance cameras for the user to choose from. The constructor
 * wraps each FamilyInstance from the full list in an AxisBasicCameraExtended row holding family,
 * type, level, camera name and number. A row starts ticked when the selection list is empty or
 * contains its id. The Load handler binds the rows to the grid and shows the Selected column first
 * as a check box, and the lower check box ticks or clears every row. SelectedCameras then returns
 * the ticked elements.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Autodesk.Revit.DB;
using PelteDex.Classes.RevitExtensions;
using DevExpress.XtraEditors;

namespace PelteDex.PridaDor.Functions;

public partial class XtraFormAxisExportImportParameters : XtraForm
{
    public XtraFormAxisExportImportParameters(List<Element> AllAxisCameras, List<Element> SelectedAxisCameras)
    {
        #region Начальная инициация окна

        InitializeComponent();
        // The row list is static and shared by every instance of the form, so it is emptied here;
        // otherwise rows from an earlier opening would remain.
        _axisProducts.Clear();

        #endregion

        #region Сбор всех семейств

        foreach (Element e in AllAxisCameras)
        {
            #region Проверка, является ли элемент из неймспейса Autodesk.Revit.DB

            // Other elements are skipped, because symbol, level and camera parameters are read
            // from a FamilyInstance.
            if (!(e is FamilyInstance famInst))
                continue;

            #endregion

            #region Создание объекта AxisBasicCameraExtended и последующее добавление его в collection

            // If the id does not resolve to a Level, level is null and the Level column gets an
            // empty string below.
            Level level = e.Document.GetElement(famInst.LevelId) as Level;

            // Изменение строки ниже выставляет признак выбран или нет в чек-бокс. Для выдачи всех значений выводить false
            bool select = false;
            // An empty selection ticks every camera; with 2 of 5 cameras selected, only those 2
            // start ticked.
            if (SelectedAxisCameras.Count == 0)
                select = true;
            else
            {
                // Matching is by numeric id value, so separately fetched Element objects for the
                // same camera still match.
                var selectedCamera = SelectedAxisCameras.Where(s => s.Id.Value == e.Id.Value).FirstOrDefault();
                if (selectedCamera != null)
                    select = true;
            }

            // Получение имени камеры
            string name = string.Empty, number = string.Empty;
            Parameter cameraName = famInst.GetCameraNameParameter();
            if(cameraName != null)
                name = cameraName.AsString();
            
            // Получение номера камеры
            Parameter cameraNumber = famInst.GetCameraNumberParameter();
            if(cameraNumber != null)
                number = cameraNumber.AsString();
            
            // Name takes the element name, while CameraName and Id take the parameter values read
            // above.
            AxisBasicCameraExtended basicCamera = new AxisBasicCameraExtended()
            {
                Selected = select,
                Name = e.Name,
                ElementId = e.Id.Value,
                Element = famInst,
                Family = famInst.Symbol.FamilyName,
                Type = famInst.Symbol.Name,
                Level = level?.Name ?? string.Empty,
                CameraName = name,
                Id = number
            };

            #endregion

            #region Добавление объекта AxisBasicCameraExtended в список

            _axisProducts.Add(basicCamera);


            #endregion
        }

        #endregion
    }

    #region Настройки

    public static BindingList<AxisBasicCameraExtended> _axisProducts = new BindingList<AxisBasicCameraExtended>();
    #endregion
    

    #region Возврат списка выделенных камер

    /// <summary>
    /// Returns the Element of each row whose Selected flag is true, in list order, reflecting both
    /// grid clicks and the lower check box.
    /// </summary>
    public List<Element> SelectedCameras()
    {
        // Список выделенных камер
        return _axisProducts
            .Where(a => a.Selected == true)
            .Select(a => a.Element)
            .ToList();
    }


    #endregion


    private void XtraFormAxisExportImportParameters_Load(object sender, EventArgs e)
    {
        // Подгружаем в GridControl коллекцию объектов AxisBasicCameraExtended
        gridControl1.DataSource = _axisProducts;
        // PopulateColumns creates columns from the row properties, so the check-box column can
        // only be looked up by field name afterwards.
        gridView1.PopulateColumns();
        
        // Делаем колонку с чек-боксом первой
        var chBoxColumn = gridView1.Columns.Where(v => v.FieldName.Contains("Select")).FirstOrDefault();
        chBoxColumn.VisibleIndex = 0;
        
        // Без этого куска кода чек-бокс будет отображаться в виде текста
        var chBoxEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
        chBoxColumn.ColumnEdit = chBoxEdit;
        
        chBoxEdit.EditValueChanged += ChBoxEdit_EditValueChanged;
        
        chBoxColumn.VisibleIndex = 0;
    }

    private void ChBoxEdit_EditValueChanged(object sender, EventArgs e)
    {
        
    }

    private void checkEdit1_CheckedChanged(object sender, EventArgs e)
    {
        // BeginUpdate and EndUpdate batch the changes so the grid repaints once rather than once
        // per row.
        gridView1.BeginUpdate();

        if (checkEdit1.Checked)
        {
            foreach (var product in _axisProducts)
                product.Selected = true;
        }
        else
        {
            foreach (var product in _axisProducts)
                product.Selected = false;
        }
        gridView1.EndUpdate();
    }
}
