/*
 * Reads an ingest header as three nested structures, then skips the three trailing blocks so the
 * reader ends just past the whole header.
 */
using System.IO;

namespace GURU2.Data;

public class IngestHeaderStructure
{
    public StructureHeaderStructure StructureHeader;
    public IngestConfigurationStructure IngestConfiguration;
    public TaskConfigurationStructure TaskConfiguration;

    public static IngestHeaderStructure FromReader(BinaryReader br) {
        IngestHeaderStructure t = new IngestHeaderStructure();
        t.StructureHeader = StructureHeaderStructure.FromReader(br);
        t.IngestConfiguration = IngestConfigurationStructure.FromReader(br);
        t.TaskConfiguration = TaskConfigurationStructure.FromReader(br);
        // These skips only realign the stream; their contents are not parsed.
        br.ReadBytes(732);
        br.ReadBytes(128);
        br.ReadBytes(920);
        return t;
    }
}
