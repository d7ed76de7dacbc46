/*
 * Steps a perusal series through its file list one entry per move and reloads the chosen file.
 */
using System.Collections.Generic;

namespace GURU2.Data;

public class PerusalDataBinding : DataBinding
{
    public PerusalDataBinding(DataSeries ds) : base(ds) { }

    public override List<string> GetPerusalItems()
    {
        return (GetDataSeries() as PerusalDataSeries).DatasetNames;
    }

    /// <summary>
    /// Previous and down moves subtract 1, next and up moves add 1, and any other move adds 0,
    /// which reloads the current file. The result is clamped to the list: from 0, Previous gives -1
    /// and is clamped back to 0. With an empty list the clamps leave -1, so UpdateLoadedFile loads
    /// nothing.
    /// </summary>
    public override void ChangeSelection(DataBindingMove movement)
    {
        PerusalDataSeries pds = GetDataSeries() as PerusalDataSeries;
        int New = pds.RequestedFile;
        int Val = 0;
        switch (movement)
        {
            case DataBindingMove.DownLevel:
            case DataBindingMove.PreviousByTime:
            case DataBindingMove.PreviousByLevel:
                Val = -1;
                break;
            case DataBindingMove.UpLevel:
            case DataBindingMove.NextByTime:
            case DataBindingMove.NextByLevel:
                Val = 1;
                break;
        }
        New += Val;
        if (New < 0)
            New = 0;
        if (New >= pds.DatasetNames.Count)
            New = pds.DatasetNames.Count - 1;
        
        pds.RequestedFile = New;
        pds.UpdateLoadedFile();
    }
}
