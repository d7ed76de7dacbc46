using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using GURU.Core.IO;

namespace GURU2.Data.DataSources
{
    // http://www.eol.evvenor.edu/rsf/Software/Libs/Dataview/MDV.h.html
    public class MDVFile
    {
        public const int MDV_CHUNK_INFO_LEN = 480;
        public const int MDV_INFO_LEN = 512;
        public const int MDV_LONG_FIELD_LEN = 64;
        public const int MDV_MAX_PROJ_PARAMS = 8;
        public const int MDV_MAX_VLEVELS = 122;
        public const int MDV_NAME_LEN = 128;
        public const int MDV_SHORT_FIELD_LEN = 16;
        public const int MDV_TRANSFORM_LEN = 16;
        public const int MDV_UNITS_LEN = 16;
        public const int MDV_N_COORD_LABELS = 3;
        public const int MDV_COORD_UNITS_LEN = 32;

        public MasterHeader MasterHeader = null;
        public FieldHeader[] FieldHeaders = null;
        public VLevelHeader[] VLevelHeaders = null;
        public ChunkHeader[] ChunkHeaders = null;
        public MDVFieldData[] FieldData = null;
        public MDVFile(DataFile df)
        {
            BinaryReaderBE br = new BinaryReaderBE(df.DecompressedStream);
            br.BaseStream.Position = 0;
            MasterHeader = MasterHeader.FromReader(br);
            long streamLength = br.BaseStream.Length;
            if (MasterHeader.n_fields < 0 || MasterHeader.n_fields > streamLength || MasterHeader.n_chunks < 0 || MasterHeader.n_chunks > streamLength)
                throw new InvalidDataException("Invalid field or chunk count.");

            // Read Field Headers
            br.BaseStream.Position = MasterHeader.field_hdr_offset;
            this.FieldHeaders = new FieldHeader[MasterHeader.n_fields];
            for (int i = 0; i < FieldHeaders.Length; i++)
            {
                this.FieldHeaders[i] = FieldHeader.FromReader(br);
            }

            // Read VLevel Headers
            br.BaseStream.Position = MasterHeader.vlevel_hdr_offset;
            this.VLevelHeaders = new VLevelHeader[MasterHeader.n_fields];
            for (int i = 0; i < VLevelHeaders.Length; i++)
            {
                this.VLevelHeaders[i] = VLevelHeader.FromReader(br);
            }

            // Read Chunk Headers
            br.BaseStream.Position = MasterHeader.chunk_hdr_offset;
            this.ChunkHeaders = new ChunkHeader[MasterHeader.n_chunks];
            for (int i = 0; i < ChunkHeaders.Length; i++)
            {
                this.ChunkHeaders[i] = ChunkHeader.FromReader(br);
            }
            this.FieldData = new MDVFieldData[FieldHeaders.Length];
            for (int i = 0; i < FieldData.Length; i++)
            {
                br.BaseStream.Position = FieldHeaders[i].field_data_offset;
                FieldData[i] = MDVFieldData.FromReader(br, this.FieldHeaders[i], this.MasterHeader);
            }
        }

        public static bool isMDVFile(DataFile df)
        {
            BinaryReader br = new BinaryReaderBE(df.DecompressedStream);
            br.BaseStream.Position = 0;
            int record_len = br.ReadInt32();
            
            int struct_id = br.ReadInt32();
            return struct_id == 14142;
        }

        /// <summary>
        /// MDV field projection codes (field header proj_type) used here.
        /// </summary>
        public enum Projection_types { PROJ_LAMBERT_TANGENTIAL = 3 }
    }

    /// <summary>
    ///  Master_header
    /// </summary>
    public class MasterHeader
    {
        public int record_len1;
        public int struct_id; ///* Master header struct identifier. */
        public int revision_number; ///* field_header revision number. */
        public int time_gen; ///* UNIX-time when these data were generated. */
        public int user_time; ///* user data in the data_set time format */
        public int time_begin; ///* Earliest individual data time in the data_set. */
        public int time_end; ///* Latest individual data time in the data_set. */
        public int time_centroid; ///* Mean of the individual data times in the data_set. */
        public int time_expire; ///* UNIX-time for expiration of the data_set. */
        public int num_data_times; ///* Number of individual data times in the data_set. */
        public int index_number; ///* Index number this data_set in a series of data_sets. */
        public int data_dimension; ///* Number of spatial dimensions in the data_set. */
        public int data_collection_type; ///* Data is from FROST or FORECAST. */
        public int user_data; ///* User data as defined in the data_set format */
        public int native_vlevel_type; ///* Native vertical coordinate type for the data_set. */
        public int vlevel_type; ///* Type of vertical coordinate. */
        public int vlevel_included; ///* Vertical coordinate systems are actually attached to the data. */
        public int grid_orientation; ///* Spatial orientation of the grid data. */
        public int data_ordering; ///* Ordering of the individual grid cell values. */
        public int n_fields; ///* Number of field_headers(fields) in this data_set. */
        public int max_nx; ///* Maximum X-dimension of all fields in the data_set. */
        public int max_ny; ///* Maximum Y-dimension of all fields in the data_set. */
        public int max_nz; ///* Maximum Z-dimension of all fields in the data_set. */
        public int n_chunks; ///* Number of chunks in the data_set. */
        public int field_hdr_offset; ///* Offset of the field header structs, in bytes, from the start of the file. */
        public int vlevel_hdr_offset; ///* Offset of the vertical level structs, in bytes, from the start of the file. */
        public int chunk_hdr_offset; ///* Offset of the chunk header structs, in bytes, from the start of the file. */
        public int field_grids_differ; ///* Do all fields have the same grid specification? */
        public int[] user_data_int; ///* Eight 32-bit integers for end-user usage. */[8]
        public int time_written; ///* UNIX-time when the data_set was last written */
        public int[] unused_int; //[5]
        public float[] user_data_float; //[6] /* Six 32-bit floats for end-user usage */
        public float sensor_lon; ///* Longitude position of the sensor */
        public float sensor_lat; ///* Latitude position of the sensor. */
        public float sensor_alt; ///* Altitude position of the sensor. */
        public float[] unused_float; //[12]
        public char[] data_set_info;
        public char[] data_set_name;
        public char[] data_set_source;
        public int record_len2;
        public static MasterHeader FromReader(BinaryReader br)
        {
            MasterHeader Ret = new MasterHeader();
            Ret.record_len1 = br.ReadInt32();
            Ret.struct_id = br.ReadInt32(); ///* Master header struct identifier. */
            Ret.revision_number = br.ReadInt32(); ///* field_header revision number. */
            Ret.time_gen = br.ReadInt32(); ///* UNIX-time when these data were generated. */
            Ret.user_time = br.ReadInt32(); ///* user data in the data_set time format */
            Ret.time_begin = br.ReadInt32(); ///* Earliest individual data time in the data_set. */
            Ret.time_end = br.ReadInt32(); ///* Latest individual data time in the data_set. */
            Ret.time_centroid = br.ReadInt32(); ///* Mean of the individual data times in the data_set. */
            Ret.time_expire = br.ReadInt32(); ///* UNIX-time for expiration of the data_set. */
            Ret.num_data_times = br.ReadInt32(); ///* Number of individual data times in the data_set. */
            Ret.index_number = br.ReadInt32(); ///* Index number this data_set in a series of data_sets. */
            Ret.data_dimension = br.ReadInt32(); ///* Number of spatial dimensions in the data_set. */
            Ret.data_collection_type = br.ReadInt32(); ///* Data is from FROST or FORECAST. */
            Ret.user_data = br.ReadInt32(); ///* User data as defined in the data_set format */
            Ret.native_vlevel_type = br.ReadInt32(); ///* Native vertical coordinate type for the data_set. */
            Ret.vlevel_type = br.ReadInt32(); ///* Type of vertical coordinate. */
            Ret.vlevel_included = br.ReadInt32(); ///* Vertical coordinate systems are actually attached to the data. */
            Ret.grid_orientation = br.ReadInt32(); ///* Spatial orientation of the grid data. */
            Ret.data_ordering = br.ReadInt32(); ///* Ordering of the individual grid cell values. */
            Ret.n_fields = br.ReadInt32(); ///* Number of field_headers(fields) in this data_set. */
            Ret.max_nx = br.ReadInt32(); ///* Maximum X-dimension of all fields in the data_set. */
            Ret.max_ny = br.ReadInt32(); ///* Maximum Y-dimension of all fields in the data_set. */
            Ret.max_nz = br.ReadInt32(); ///* Maximum Z-dimension of all fields in the data_set. */
            Ret.n_chunks = br.ReadInt32(); ///* Number of chunks in the data_set. */
            Ret.field_hdr_offset = br.ReadInt32(); ///* Offset of the field header structs, in bytes, from the start of the file. */
            Ret.vlevel_hdr_offset = br.ReadInt32(); ///* Offset of the vertical level structs, in bytes, from the start of the file. */
            Ret.chunk_hdr_offset = br.ReadInt32(); ///* Offset of the chunk header structs, in bytes, from the start of the file. */
            Ret.field_grids_differ = br.ReadInt32(); ///* Do all fields have the same grid specification? */
            Ret.user_data_int = new int[8]; //[8] ///* Eight 32-bit integers for end-user usage. */
            for (int i = 0; i < Ret.user_data_int.Length; i++) Ret.user_data_int[i] = br.ReadInt32();
            Ret.time_written = br.ReadInt32(); ///* UNIX-time when the data_set was last written */
            Ret.unused_int = new int[5]; //[5]
            for (int i = 0; i < Ret.unused_int.Length; i++) Ret.unused_int[i] = br.ReadInt32();
            Ret.user_data_float = new float[6]; //[6] ///* Six 32-bit floats for end-user usage */
            for (int i = 0; i < Ret.user_data_float.Length; i++) Ret.user_data_float[i] = br.ReadSingle();
            Ret.sensor_lon = br.ReadSingle(); ///* Longitude position of the sensor */
            Ret.sensor_lat = br.ReadSingle(); ///* Latitude position of the sensor. */
            Ret.sensor_alt = br.ReadSingle(); ///* Altitude position of the sensor. */
            Ret.unused_float = new float[12]; //[12]
            for (int i = 0; i < Ret.unused_float.Length; i++) Ret.unused_float[i] = br.ReadSingle();
            Ret.data_set_info = br.ReadChars(512);
            Ret.data_set_name = br.ReadChars(128);
            Ret.data_set_source = br.ReadChars(128);
            Ret.record_len2 = br.ReadInt32();
            if (Ret.record_len1 != Ret.record_len2) throw new Exception("Record lengths do not match!");
            return Ret;
        }
    }

    /// <summary>
    ///  Field_header
    /// </summary>
    public class FieldHeader
    {
        public int record_len1;             /* 32-bit int */                  /* long is 4 bytes on Win32 but is 8 bytes on Linux & PPC */ 
        public int struct_id;               /* 32-bit int */                  /* Attribute describing the ordering of the fields within this structure. */
        public int field_code;              /* 32-bit int */                  /* Primary identification number (MM5 and MEDRAS code). */
        public int user_time1;              /* 32-bit int */                  /* Generic time for user's purposes. */
        public int forecast_delta;          /* 32-bit int */                  /* User data. */
        public int user_time2;              /* 32-bit int */                  /* Additional generic time for user's purposes. */
        public int user_time3;              /* 32-bit int */                  /* Additional generic time for other user's purposes. */
        public int forecast_time;           /* 32-bit int */                  /* The forecast issue time for this field. */
        public int user_time4;              /* 32-bit int */                  /* Additional generic time for other user's purposes. */
        public int nx;                      /* 32-bit int */                  /* Number of cells in X direction. */
        public int ny;                      /* 32-bit int */                  /* Number of cells in Y direction. */
        public int nz;                      /* 32-bit int */                  /* Number of cells in Z direction. */
        public int proj_type;               /* 32-bit int */                  /* Identifies the projection type. */
        public int encoding_type;           /* 32-bit int */                  /* How the data has been encoded after compression. */
        public int data_element_nbytes;     /* 32-bit int */                  /* Number of bytes for each data point element (0=unknown). */
        public int field_data_offset;       /* 32-bit int */                  /* Where in the file the data is. */
        public int volume_size;             /* 32-bit int */                  /* The total size of the file is nbytes. */
        public int[] user_data_int;         /* 32-bit int []byte[10] */       /* Int space that can be defined by the user. */
        public int compression_type;        /* 32-bit int */                  /* Compression type */
        public int transform_type;          /* 32-bit int */                  /* Has the data been transformed, data compression is different. */
        public int scaling_type;            /* 32-bit int */                  /* Min/Max for a field: 0=per field, 1=per plane, 2=static, 3=per volume */
        public int native_vlevel_type;      /* 32-bit int */                  /* Gives format of the native vertical grid data. */
        public int vlevel_type;             /* 32-bit int */                  /* Gives format of the appropriate vertical grid data. */
        public int dz_constant;             /* 32-bit int */                  /* Is delta Z constant? Determines how we use the grid params. */
        public int data_dimension;          /* 32-bit int */                  /* 2 or 3 dimensional data? */
        public int zoom_clipped;            /* 32-bit int */                  /* Was part of the planes zoomed out in a process_file_redux? */
        public int zoom_no_overlap;         /* 32-bit int */                  /* Zoomed out with no overlap of data? */
        public int[] unused_int;            /* 32-bit int [4]byte[16] */
        public float proj_origin_lat;       /* 32-bit float */                /* Grid lat origin. */
        public float proj_origin_lon;       /* 32-bit float */                /* Grid lon origin. */
        public float[] proj_param;          /* 32-bit float [8]byte[32] */    /* 8 floats for projection parameters, look at the _app_proj_interface.c. */
        public float vert_reference;        /* 32-bit float */                /* usually zero. */
        public float grid_dx;               /* 32-bit float */                /* Grid spacing in X direction. */
        public float grid_dy;               /* 32-bit float */                /* Grid spacing in Y direction. */
        public float grid_dz;               /* 32-bit float */                /* Grid spacing in Z direction. */
        public float grid_minx;             /* 32-bit float */                /* Grid location of first point in X direction. */
        public float grid_miny;             /* 32-bit float */                /* Grid location of first point in Y direction. */
        public float grid_minz;             /* 32-bit float */                /* Grid location of first point in Z direction. */
        public float scale;                 /* 32-bit float */                /* Scale used in interpreting the encoded data value. */
        public float bias;                  /* 32-bit float */                /* Bias used in interpreting the encoded data value */
        public float bad_data_value;        /* 32-bit float */                /* Value indicating an unreliable data value at a grid location. */
        public float missing_data_value;    /* 32-bit float */                /* Value indicating a missing data value at a grid location. */
        public float proj_rotation;         /* 32-bit float */                /* Grid rotation. For flat earth projections. */
        public float[] user_data_float;     /* 32-bit float [4]byte[16] */    /* Floats that can be defined by the user. */
        public float min_value;             /* 32-bit float */                /* Minimum value found in data. */
        public float max_value;             /* 32-bit float */                /* Maximum value found in data. */
        public float min_value_orig_vol;    /* 32-bit float */                /* Minimum value found in original data. */
        public float max_value_orig_vol;    /* 32-bit float */                /* Maximum value in original data. */
        public float unused_float;          /* 32-bit float */                /* Unused required to maintain 128-bit alignment. */
        public char[] field_name_long;      /* Full name of the field [64]char */
        public char[] field_name;           /* Name of the field (a shorter form). [16]char */
        public char[] units;                /* Units in which the data is measured. [16]char */
        public char[] transform;            /* Transform between anticipated values and actual values in the file. [16]char */
        public char[] unused_char;          /* For future use. [16]char */
        public int record_len2;
        public static FieldHeader FromReader(BinaryReader br)
        {
            FieldHeader Ret = new FieldHeader();
            Ret.record_len1 = br.ReadInt32();             /* 32-bit int */                  /* long is 4 bytes on Win32 but is 8 bytes on Linux & PPC */
            Ret.struct_id = br.ReadInt32();               /* 32-bit int */                  /* Attribute describing the ordering of the fields within this structure. */
            Ret.field_code = br.ReadInt32();              /* 32-bit int */                  /* Primary identification number (MM5 and MEDRAS code). */
            Ret.user_time1 = br.ReadInt32();              /* 32-bit int */                  /* Generic time for user's purposes. */
            Ret.forecast_delta = br.ReadInt32();           /* 32-bit int */                  /* User data. */
            Ret.user_time2 = br.ReadInt32();              /* 32-bit int */                  /* Additional generic time for user's purposes. */
            Ret.user_time3 = br.ReadInt32();              /* 32-bit int */                  /* Additional generic time for other user's purposes. */
            Ret.forecast_time = br.ReadInt32();           /* 32-bit int */                  /* The forecast issue time for this field. */
            Ret.user_time4 = br.ReadInt32();              /* 32-bit int */                  /* Additional generic time for other user's purposes. */
            Ret.nx = br.ReadInt32();                      /* 32-bit int */                  /* Number of cells in X direction. */
            Ret.ny = br.ReadInt32();                      /* 32-bit int */                  /* Number of cells in Y direction. */
            Ret.nz = br.ReadInt32();                      /* 32-bit int */                  /* Number of cells in Z direction. */
            Ret.proj_type = br.ReadInt32();               /* 32-bit int */                  /* Identifies the projection type. */
            Ret.encoding_type = br.ReadInt32();           /* 32-bit int */                  /* How the data has been encoded after compression. */
            Ret.data_element_nbytes = br.ReadInt32();     /* 32-bit int */                  /* Number of bytes for each data point element (0=unknown). */
            Ret.field_data_offset = br.ReadInt32();       /* 32-bit int */                  /* Where in the file the data is. */
            Ret.volume_size = br.ReadInt32();             /* 32-bit int */                  /* The total size of the file is nbytes. */
            Ret.user_data_int = new int[10]; //[10] /* 32-bit int */                  /* Int space that can be defined by the user. */
            for (int i = 0; i < Ret.user_data_int.Length; i++) Ret.user_data_int[i] = br.ReadInt32();
            Ret.compression_type = br.ReadInt32();        /* 32-bit int */                  /* Compression type */
            Ret.transform_type = br.ReadInt32();          /* 32-bit int */                  /* Has the data been transformed, data compression is different. */
            Ret.scaling_type = br.ReadInt32();            /* 32-bit int */                  /* Min/Max for a field: 0=per field, 1=per plane, 2=static, 3=per volume */
            Ret.native_vlevel_type = br.ReadInt32();      /* 32-bit int */                  /* Gives format of the native vertical grid data. */
            Ret.vlevel_type = br.ReadInt32();             /* 32-bit int */                  /* Gives format of the appropriate vertical grid data. */
            Ret.dz_constant = br.ReadInt32();             /* 32-bit int */                  /* Is delta Z constant? Determines how we use the grid params. */
            Ret.data_dimension = br.ReadInt32();          /* 32-bit int */                  /* 2 or 3 dimensional data? */
            Ret.zoom_clipped = br.ReadInt32();            /* 32-bit int */                  /* Was part of the planes zoomed out in a process_file_redux? */
            Ret.zoom_no_overlap = br.ReadInt32();         /* 32-bit int */                  /* Zoomed out with no overlap of data? */
            Ret.unused_int = new int[4];  //[4] /* 32-bit int */
            for (int i = 0; i < Ret.unused_int.Length; i++) Ret.unused_int[i] = br.ReadInt32();
            Ret.proj_origin_lat = br.ReadSingle();        /* 32-bit float */                /* Grid lat origin. */
            Ret.proj_origin_lon = br.ReadSingle();        /* 32-bit float */                /* Grid lon origin. */
            Ret.proj_param = new float[8]; //[8]
            for (int i = 0; i < Ret.proj_param.Length; i++) Ret.proj_param[i] = br.ReadSingle(); /* 32-bit float */                /* 8 floats for projection parameters, look at the _app_proj_interface.c. */
            Ret.vert_reference = br.ReadSingle();         /* 32-bit float */                /* usually zero. */
            Ret.grid_dx = br.ReadSingle();                /* 32-bit float */                /* Grid spacing in X direction. */
            Ret.grid_dy = br.ReadSingle();                /* 32-bit float */                /* Grid spacing in Y direction. */
            Ret.grid_dz = br.ReadSingle();                /* 32-bit float */                /* Grid spacing in Z direction. */
            Ret.grid_minx = br.ReadSingle();              /* 32-bit float */                /* Grid location of first point in X direction. */
            Ret.grid_miny = br.ReadSingle();              /* 32-bit float */                /* Grid location of first point in Y direction. */
            Ret.grid_minz = br.ReadSingle();              /* 32-bit float */                /* Grid location of first point in Z direction. */
            Ret.scale = br.ReadSingle();                  /* 32-bit float */                /* Scale used in interpreting the encoded data value. */
            Ret.bias = br.ReadSingle();                   /* 32-bit float */                /* Bias used in interpreting the encoded data value */
            Ret.bad_data_value = br.ReadSingle();         /* 32-bit float */                /* Value indicating an unreliable data value at a grid location. */
            Ret.missing_data_value = br.ReadSingle();     /* 32-bit float */                /* Value indicating a missing data value at a grid location. */
            Ret.proj_rotation = br.ReadSingle();          /* 32-bit float */                /* Grid rotation. For flat earth projections. */
            Ret.user_data_float = new float[4]; //[4]  /* 32-bit float */                /* Floats that can be defined by the user. */
            for (int i = 0; i < Ret.user_data_float.Length; i++) Ret.user_data_float[i] = br.ReadSingle();
            Ret.min_value = br.ReadSingle();              /* 32-bit float */                /* Minimum value found in data. */
            Ret.max_value = br.ReadSingle();              /* 32-bit float */                /* Maximum value found in data. */
            Ret.min_value_orig_vol = br.ReadSingle();     /* 32-bit float */                /* Minimum value found in original data. */
            Ret.max_value_orig_vol = br.ReadSingle();     /* 32-bit float */                /* Maximum value in original data. */
            Ret.unused_float = br.ReadSingle();           /* 32-bit float */                /* Unused required to maintain 128-bit alignment. */
            Ret.field_name_long = br.ReadChars(64);  /* Full name of the field [64]char */
            Ret.field_name = br.ReadChars(16);       /* Name of the field (a shorter form). [16]char */
            Ret.units = br.ReadChars(16);            /* Units in which the data is measured. [16]char */
            Ret.transform = br.ReadChars(16);        /* Transform between anticipated values and actual values in the file. [16]char */
            Ret.unused_char = br.ReadChars(16);      /* For future use. [16]char */
            Ret.record_len2 = br.ReadInt32();
            if (Ret.record_len1 != Ret.record_len2) throw new Exception("Record lengths do not match!");
            return Ret;
        }
    }

    /// <summary>
    /// Vlevel_header
    /// </summary>
    public class VLevelHeader
    {
        public int record_len1;
        public int struct_id;    /* 32-bit int */   /* Attribute describing the ordering of the fields within this structure. */
        public int[] type;       /* 32-bit int [122]byte[488] */ /* field_header type code identifying plane height units. */
        public int[] unused_si32;/* 32-bit int [4]byte[16] */   /* These values were once used for vert. coord consts. */
        public float[] level;    /* 32-bit float [122]byte[488] */ /* Height of a horizontal plane. */
        public float[] unused_fl32;  /* 32-bit float [5]byte[20] */  /* See above. */
        public int record_len2;
        public static VLevelHeader FromReader(BinaryReader br)
        {
            VLevelHeader Ret = new VLevelHeader();
            Ret.record_len1 = br.ReadInt32();
            Ret.struct_id = br.ReadInt32();    /* 32-bit int */   /* Attribute describing the ordering of the fields within this structure. */
            Ret.type = new int[122];      //[122]byte[488] */ /* field_header type code identifying plane height units. */
            for (int i = 0; i < Ret.type.Length; i++) Ret.type[i] = br.ReadInt32();
            Ret.unused_si32 = new int[4];// [4]byte[16]
            for (int i = 0; i < Ret.unused_si32.Length; i++) Ret.unused_si32[i] = br.ReadInt32();
            Ret.level = new float[122];   //[122]byte[488] */ /* Height of a horizontal plane. */
            for (int i = 0; i < Ret.level.Length; i++) Ret.level[i] = br.ReadSingle();
            Ret.unused_fl32 = new float[5];//[5]byte[20]
            for (int i = 0; i < Ret.unused_fl32.Length; i++) Ret.unused_fl32[i] = br.ReadSingle();
            Ret.record_len2 = br.ReadInt32();
            if (Ret.record_len1 != Ret.record_len2) throw new Exception("Record lengths do not match!");
            return Ret;
        }
    }

    /// <summary>
    /// Chunk_header
    /// </summary>
    public class ChunkHeader
    {
        public int record_len1;
        public int struct_id;
        public int chunk_id;
        public int chunk_data_offset;
        public int size;
        public int[] unused_int;
        public char[] info;
        public int record_len2;

        public static ChunkHeader FromReader(BinaryReader br)
        {
            ChunkHeader Ret = new ChunkHeader();
            Ret.record_len1 = br.ReadInt32(); /* 32-bit int */                   /*long is 4 bytes on Win32 but is 8 bytes on Linux & PPC */
            Ret.struct_id = br.ReadInt32(); /* 32-bit int */                   /* Attribute describing the ordering of the fields within this structure. */
            Ret.chunk_id = br.ReadInt32(); /* 32-bit int */                   /* chunk_id, defined by app. */
            Ret.chunk_data_offset = br.ReadInt32(); /* 32-bit int */                   /* where in the file the data is. */
            Ret.size = br.ReadInt32(); /* 32-bit int */                   /* nbytes of chunk; valid only for uncompressed chunks. */
            Ret.unused_int = new int[2]; //[2] /* 32-bit int */                   /* to preserve 8 byte alignment. */
            for (int i = 0; i < Ret.unused_int.Length; i++) Ret.unused_int[i] = br.ReadInt32();
            Ret.info = br.ReadChars(480); /* Description of the chunk [480]char */
            Ret.record_len2 = br.ReadInt32(); /* 32-bit int */                   /* long is 4 bytes on Win32 but is 8 bytes on Linux & PPC */
            return Ret;
        }
    }

    /// <summary>
    /// mdv_field_data
    /// </summary>
    public class MDVFieldData
    {
        public int[] VLevelPointers = null;
        public int[] VLevelLengths = null;
        public float[,,] Data = null;
        public VLevelBufferHeader[] BufferHeaders = null;
        public byte[][] CompressedData = null;
        public byte[][] DecompressedData = null;
        public static MDVFieldData FromReader(BinaryReader br, FieldHeader hdr, MasterHeader mh)
        {
            MDVFieldData Ret = new MDVFieldData();
            if (hdr.compression_type > 0)
            {
                if (hdr.nz < 0 || hdr.nz > br.BaseStream.Length / 8)
                    throw new InvalidDataException("Invalid vertical level count.");
                Ret.VLevelPointers = new int[hdr.nz];
                Ret.VLevelLengths = new int[hdr.nz];
                for (int i = 0; i < hdr.nz; i++) Ret.VLevelPointers[i] = br.ReadInt32();
                for (int i = 0; i < hdr.nz; i++) Ret.VLevelLengths[i] = br.ReadInt32();
                long Marker = br.BaseStream.Position;
                Ret.BufferHeaders = new VLevelBufferHeader[hdr.nz];
                Ret.CompressedData = new byte[hdr.nz][];
                Ret.DecompressedData = new byte[hdr.nz][];
                for (int i = 0; i < hdr.nz; i++)
                {
                    br.BaseStream.Position = Marker + Ret.VLevelPointers[i];
                    Ret.BufferHeaders[i] = VLevelBufferHeader.FromReader(br);
                    if (Ret.VLevelLengths[i] < 0 || Ret.VLevelLengths[i] > br.BaseStream.Length - br.BaseStream.Position)
                        throw new InvalidDataException("Invalid vertical level length.");
                    Ret.CompressedData[i] = br.ReadBytes(Ret.VLevelLengths[i]);
                }
                for (int z = 0; z < Ret.CompressedData.Length; z++)
                {
                    switch (Ret.BufferHeaders[z].compression)
                    {
                        case CompressionScheme.ZLibCompressed:
                            {
                                MemoryStream CompressedStream = new MemoryStream(Ret.CompressedData[z], 0, Ret.CompressedData[z].Length);
                                MemoryStream DecompressedStream = new MemoryStream();
                                CompressedStream.ReadByte(); CompressedStream.ReadByte();
                                    System.IO.Compression.DeflateStream ds = new System.IO.Compression.DeflateStream(CompressedStream, System.IO.Compression.CompressionMode.Decompress);
                                    ds.CopyTo(DecompressedStream);
                                Ret.DecompressedData[z] = DecompressedStream.ToArray();
                                break;
                            }
                        default:
                            break;
                    }
                }
            }
            return Ret;
        }
    }

    /// <summary>
    /// mdv_vlevel_buffer_header_t
    /// </summary>
    public class VLevelBufferHeader
    {
        public UInt32 magic_cookie; /* contains MDV_BE_MAGIC_NUM or MDV_ASCII_MAGIC_NUM */
        public UInt32 nbytes_uncompressed;
        public UInt32 nbytes_compressed;
        public UInt32 nbytes_coded;
        public UInt32[] spare; //[2]
        public CompressionScheme compression;

        public static VLevelBufferHeader FromReader(BinaryReader br)
        {
            VLevelBufferHeader Ret = new VLevelBufferHeader();
            Ret.magic_cookie = br.ReadUInt32();
            Ret.nbytes_uncompressed = br.ReadUInt32();
            Ret.nbytes_compressed = br.ReadUInt32();
            Ret.nbytes_coded = br.ReadUInt32();
            Ret.spare = new UInt32[2]; //[2]
            Ret.spare[0] = br.ReadUInt32();
            Ret.spare[1] = br.ReadUInt32();
            Ret.compression = (CompressionScheme)Ret.magic_cookie;
            return Ret;
        }
    }
}
