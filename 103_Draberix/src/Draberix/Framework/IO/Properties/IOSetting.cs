/*
 * Holds the switches that decide how IO operations treat existing files, missing directories,
 * recursive deletes and unfound files, plus a default XML serialize format. Each new instance
 * fills these through TryLoad, which calls Load, and Load assigns fixed values rather than reading
 * any stored source.
 */
using System;
using Draberix.Framework.Core;
using Draberix.Framework.Core.TestTools;

namespace Draberix.Framework.IO.Properties
{
	[Serializable()]
	[DraberixTestAssemblySetting()]
	public class IOSetting : ISetting
	{
		[DraberixTestProperty()]
		public Boolean CREATE_DIRECTORY_IF_NOT_EXIST { get; set; }

		[DraberixTestProperty()]
		public Boolean OVERWRITE_FILE_TO_COPY_IF_EXIST { get; set; }

		[DraberixTestProperty()]
		public Boolean OVERWRITE_FILE_TO_MOVE_IF_EXIST { get; set; }

		[DraberixTestProperty()]
		public Boolean APPEND_FILE_ON_COMPRESS_IF_EXIST { get; set; }

		[DraberixTestProperty()]
		public Boolean OVERWRITE_FILE_TO_DECOMPRESS_IF_EXIST { get; set; }

		[DraberixTestProperty()]
		public Boolean OVERWRITE_FILE_TO_RENAME_IF_EXIST { get; set; }

		[DraberixTestProperty()]
		public Boolean OVERWRITE_FILE_TO_WRITE_IF_EXIST { get; set; }

		[DraberixTestProperty()]
		public Boolean APPEND_FILE_ON_WRITE_IF_EXIST { get; set; }

		[DraberixTestProperty()]
		public Boolean DELETE_RECURSIVE_TO_DELETE { get; set; }

		[DraberixTestProperty()]
		public Boolean IGNORE_READING_UNFOUND_FILE { get; set; }

		[DraberixTestProperty()]
		public SerializeFormat XML_DEFAULT_SERIALIZE_FORMAT { get; set; }

		public IOSetting()
			: base()
		{
			// Running here means a freshly constructed instance already carries Load's values, so
			// callers need not load before use.
			TryLoad();
		}

		public Boolean TryLoad()
		{
			// Any exception from Load is caught and reported as false instead of escaping to the
			// caller or constructor.
			try
			{
				Load();
				return true;
			}
			catch
			{
				return false;
			}
		}

		public void Load()
		{
			CREATE_DIRECTORY_IF_NOT_EXIST = true;
			OVERWRITE_FILE_TO_COPY_IF_EXIST = true;
			OVERWRITE_FILE_TO_MOVE_IF_EXIST = true;
			APPEND_FILE_ON_COMPRESS_IF_EXIST = true;
			OVERWRITE_FILE_TO_DECOMPRESS_IF_EXIST = true;
			OVERWRITE_FILE_TO_RENAME_IF_EXIST = true;
			OVERWRITE_FILE_TO_WRITE_IF_EXIST = true;
			// With overwrite on and append off, writing to an existing file replaces it by
			// default.
			APPEND_FILE_ON_WRITE_IF_EXIST = false;
			DELETE_RECURSIVE_TO_DELETE = false;
			IGNORE_READING_UNFOUND_FILE = true;
			XML_DEFAULT_SERIALIZE_FORMAT = SerializeFormat.Untyped;
		}

		public Boolean TrySave()
		{
			return true;
		}

		public void Save()
		{

		}
	}
}
