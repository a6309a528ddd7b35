// Stand-in for DevExpress.Data.SelectionChangedEventHandler.
using System;
namespace DevExpress.Data
{
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}
