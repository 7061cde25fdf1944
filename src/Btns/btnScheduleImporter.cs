/*
 * Writes spreadsheet values back into the elements shown in the active schedule view.
 * Import.ExcelToDataTable reads the chosen workbook, and the header names are trimmed to Revit
 * parameter names. Each element collected from the view is matched to the row whose ElementGUID
 * equals its UniqueId, and that row is written column by column into the element's parameters of
 * the same names, inside one transaction. A failure while writing shows a message and returns a
 * failed result; every other path, including cancelling or a non-schedule view, returns success.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ScheduleExporter.Forms;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ScheduleExporter.Btns
{
    [TransactionAttribute(TransactionMode.Manual)]
    class btnScheduleImporter : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            //Check license code validation
            if (!Crypto.Licensing()) return Result.Failed;

            Document doc = commandData.Application.ActiveUIDocument.Document;
            View view = doc.ActiveView;

            if (view.ViewType == ViewType.Schedule)
            {
                System.Windows.Forms.OpenFileDialog openfiledialog = new System.Windows.Forms.OpenFileDialog();
                openfiledialog.Title = "Open file";
                openfiledialog.Filter = "Excel XLSX file (*.xlsx)|*.xlsx|Excel XLS file (*.xls)|*.xls";
                openfiledialog.InitialDirectory = @"C:\";

                if (openfiledialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    System.Data.DataTable dataTable = null;
                    List<string> revitColumnList = new List<string>();

                    //Excel import
                    if (openfiledialog.FileName.ToLowerInvariant().Contains(".xls") || openfiledialog.FileName.ToLowerInvariant().Contains(".xlsx"))
                    {
                        //Excel to System.Data.DataTable
                        try
                        {
                            // A read failure is reported but not rethrown, so dataTable stays null
                            // and the command ends with success without touching the model.
                            dataTable = Import.ExcelToDataTable(openfiledialog.FileName);
                        }
                        catch
                        {
                            System.Windows.Forms.MessageBox.Show("File access denided!");
                        }
                    }

                    if (null != dataTable)
                    {
                        //Header column name of DataTable.
                        for (int i = 0; i < dataTable.Columns.Count; i++)
                        {
                            // Keeps the text before the first '[', so 'Width [mm]' becomes 'Width
                            // ' with its trailing space kept; if two headers reduce to the same
                            // name, the rename throws outside the transaction.
                            string colname = dataTable.Columns[i].ColumnName.Split('[')[0];
                            dataTable.Columns[i].ColumnName = colname;
                            revitColumnList.Add(colname);
                        }
                        // The last column is left out of the names written to parameters. Removing
                        // it from the end keeps each remaining name at the same index as its
                        // DataTable column, which colNum relies on.
                        revitColumnList.RemoveAt(revitColumnList.Count - 1);

                        //Schedule element collect
                        FilteredElementCollector collector = new FilteredElementCollector(view.Document, view.Id);
                        // Collecting with the view's id limits the elements to those the schedule
                        // shows, and type elements are skipped.
                        List<Element> scheduleElements = collector.WhereElementIsNotElementType().ToElements().ToList();

                        //Write data into schedule
                        Transaction trans = new Transaction(doc, "WriteToSchedule");
                        try
                        {
                            trans.Start();
                            int colNum = 0;
                            try
                            {
                                foreach (Element el in scheduleElements)
                                {
                                    // Single quotes in the id are doubled so the filter expression
                                    // stays valid. An element with no matching row is left
                                    // unchanged, and if several rows match, only the first is
                                    // used.
                                    System.Data.DataRow[] drRow = dataTable.Select("ElementGUID = '" + el.UniqueId.Replace("'", "''") + "'");
                                    if (0 != drRow.Count())
                                    {
                                        colNum = 0;
                                        foreach (string rvName in revitColumnList)
                                        {
                                            // LookupParameter matches by name, so the trimmed
                                            // header must equal the parameter name exactly.
                                            Parameter param = el.LookupParameter(rvName);
                                            if (null != param)
                                            {
                                                // Missing and read-only parameters are skipped. An
                                                // empty cell reaches the setter as an empty string,
                                                // since DBNull converts to empty text.
                                                if (!param.IsReadOnly)
                                                {
                                                    // A text parameter takes the text as it is; any
                                                    // other is parsed from its display text.
                                                    if (param.StorageType == StorageType.String)
                                                        param.Set(drRow[0][colNum].ToString());
                                                    else
                                                        param.SetValueString(drRow[0][colNum].ToString());
                                                }
                                            }
                                            // Advances even when the parameter is skipped, so the
                                            // next name still reads its own column.
                                            colNum++;
                                        }
                                    }
                                }
                                // The transaction is committed once, after all elements, so a
                                // throw on any element leaves it uncommitted. Disposing it in the
                                // finally block then rolls back every write.
                                trans.Commit();
                            }
                            catch (Exception ex)
                            {
                                System.Windows.Forms.MessageBox.Show("Can't write data into schedule!\n" + ex.Message);
                                return Result.Failed;
                            }
                        }
                        finally
                        {
                            if (trans != null)
                                trans.Dispose();
                        }
                    }
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Active view isn't a schedule!");
            }
            return Result.Succeeded;
        }

    }
}
