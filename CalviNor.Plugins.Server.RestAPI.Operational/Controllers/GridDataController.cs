/*
 * Reads grid data for a list of HDF data set ids and returns one grid per id, in the same order as
 * the ids. For each id the data set record is fetched and its HDF file is loaded under the
 * "/Results" path. The grid is read and the file is disposed before the next id.
 */
using CalviNor.Server.Controllers;
using CalviNor.Shared.Business;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using MOHID.Operational.DAL;
using System.Collections.Generic;
using System.Web.Http;

namespace CalviNor.Plugins.Server.RestAPI.Operational.Controllers
{
    public class GridDataController : BaseApiController
    {
        //GetByDataSets
        [HttpGet]
        [ActionName("GetByDataSets")]
        public IEnumerable<GridData> GetByDataSets([FromUri]IEnumerable<long> ids)
        {
            IList<GridData> gridDataList = new List<GridData>();

            IOperationalDAL operationalDAL = new OperationalDAL(this.scope);

            foreach (var id in ids)
            {
                HDFDataSet set = operationalDAL.HDFDataset.GetByID(id);
                GridBasedHDFFile currentHdfFile = HDFFileHandler.LoadGridBasedHDFFile(set.HDFFile.Path, "/Results", true);
                // Reads with the file's first mapping element and all of its layers.
                gridDataList.Add(currentHdfFile.GetGridData(set.FullDataSetPath, currentHdfFile.MappingElements[0], currentHdfFile.NumberOfLayers));
                currentHdfFile.Dispose();
            }

            return gridDataList;
        }
    }
}
