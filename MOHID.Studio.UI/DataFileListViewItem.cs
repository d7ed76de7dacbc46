/*
 * A list-view row for one module of a simulation, whose extra columns depend on which group of the
 * list it joins. A row in the list's first group shows the module's data file path, last access
 * time and size in kilobytes. A row in its second group shows the HDF file path, last access time
 * and size in megabytes. A row in any other group gets only the module name. The group must
 * already belong to a ListView, because its groups are read.
 */
using MOHID.Studio.Domain;
using System.Windows.Forms;
using System.IO;

namespace MOHID.Studio.UI
{
    public class DataFileListViewItem : System.Windows.Forms.ListViewItem
    {
        private ModuleInSimulation module;

        public ModuleInSimulation Module
        {
            set { module = value; }
            get { return module; }
        }


        public DataFileListViewItem(ListViewGroup group, ModuleInSimulation module): base(@group)
        {
            Module = module;
            Name = module.Module.ModuleName;
            Text = module.Module.ModuleName;            
            
            // Groups are matched by header text, so another group whose header equals the first
            // group's header also takes this branch.
            if (group.Header == group.ListView.Groups[0].Header)
            {
                // write configuration
                SubItems.Add(new ListViewSubItem(this, module.DataFileName));

                if (File.Exists(module.DataFileName))
                {
                    SubItems.Add(new ListViewSubItem(this, File.GetLastAccessTime(module.DataFileName).ToString()));

                    FileInfo f = new FileInfo(module.DataFileName);
                    // Integer division truncates: a 2047-byte file shows "1 kb".
                    SubItems.Add(new ListViewSubItem(this, (f.Length / 1024).ToString()+" kb"));        
                }
                else
                {
                    // Placeholders keep the column count equal to that of rows whose file exists.
                    SubItems.Add(new ListViewSubItem(this, "---"));
                    SubItems.Add(new ListViewSubItem(this, "---"));        
                }

                this.ImageIndex = 1;

            }
            else if (group.Header == group.ListView.Groups[1].Header)
            {
                // write time series
                SubItems.Add(new ListViewSubItem(this, module.HDFFileName));

                if (File.Exists(module.HDFFileName))
                {
                    SubItems.Add(new ListViewSubItem(this, File.GetLastAccessTime(module.HDFFileName).ToString()));

                    FileInfo f = new FileInfo(module.HDFFileName);
                    // Dividing twice truncates: 1,500,000 bytes gives 1464, then 1, so "1 Mb". A
                    // file under 1,048,576 bytes shows "0 Mb".
                    SubItems.Add(new ListViewSubItem(this, (f.Length / 1024 / 1024).ToString()+" Mb"));
                }
                else
                {
                    SubItems.Add(new ListViewSubItem(this, "---"));
                    SubItems.Add(new ListViewSubItem(this, "---"));
                }

                this.ImageIndex = 2;
            }            
        }        
    }
}
