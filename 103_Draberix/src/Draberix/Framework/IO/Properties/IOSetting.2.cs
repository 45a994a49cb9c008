/*
 * Holds the IO defaults as a serializable settings object. Each flag or format is a plain field
 * behind a property. The constructor runs TryLoad, so a new instance starts with the values Load
 * assigns. Load sets hard-coded values rather than reading any store, and callers may change any
 * property afterwards.
 */
using System;
using Draberix.Framework.Core;
using Draberix.Framework.Core.TestTools;

namespace Draberix.Framework.IO.Properties {
	[DraberixTestAssemblySetting]
	[Serializable]
	public class IOSetting : ISetting {
		#region デフォルトのコンストラクタ
		public IOSetting() {
			// Construction never throws from loading, because TryLoad swallows every exception
			// from Load.
			TryLoad();
		}
		#endregion

		#region ロード
		/// <summary>
		/// Returns false instead of propagating an exception from Load. The constructor depends on
		/// this so that it never fails.
		/// </summary>
		public bool TryLoad() {
			try {
				Load();
				return true;
			} catch (Exception) {
				return false;
			}
		}

		/// <summary>
		/// Of the ten bool settings, eight are set to true. Only APPEND_FILE_ON_WRITE_IF_EXIST and
		/// DELETE_RECURSIVE_TO_DELETE are set to false, so overwriting rather than appending, and
		/// non-recursive deletion, are the starting values.
		/// </summary>
		public void Load() {
			CREATE_DIRECTORY_IF_NOT_EXIST = true;
			OVERWRITE_FILE_TO_COPY_IF_EXIST = true;
			OVERWRITE_FILE_TO_MOVE_IF_EXIST = true;
			APPEND_FILE_ON_COMPRESS_IF_EXIST = true;
			OVERWRITE_FILE_TO_DECOMPRESS_IF_EXIST = true;
			OVERWRITE_FILE_TO_RENAME_IF_EXIST = true;
			OVERWRITE_FILE_TO_WRITE_IF_EXIST = true;
			APPEND_FILE_ON_WRITE_IF_EXIST = false;
			DELETE_RECURSIVE_TO_DELETE = false;
			IGNORE_READING_UNFOUND_FILE = true;
			// This is the only setting that is not a bool. It starts at the HUMAN_READABLE member
			// of SerializeFormat.
			XML_DEFAULT_SERIALIZE_FORMAT = SerializeFormat.HUMAN_READABLE;
		}
		#endregion

		#region セーブ
		public bool TrySave() {
			return true;
		}

		public void Save() {
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// Each backing field is read and written only through its property. The setters store the
		/// value exactly as given, with no validation and no change notification.
		/// </summary>
		bool create_directory_if_not_exist;
		[DraberixTestProperty]
		public bool CREATE_DIRECTORY_IF_NOT_EXIST {
			get {
				return create_directory_if_not_exist;
			}
			set {
				create_directory_if_not_exist = value;
			}
		}

		bool overwrite_file_to_copy_if_exist;
		[DraberixTestProperty]
		public bool OVERWRITE_FILE_TO_COPY_IF_EXIST {
			get {
				return overwrite_file_to_copy_if_exist;
			}
			set {
				overwrite_file_to_copy_if_exist = value;
			}
		}

		bool overwrite_file_to_move_if_exist;
		[DraberixTestProperty]
		public bool OVERWRITE_FILE_TO_MOVE_IF_EXIST {
			get {
				return overwrite_file_to_move_if_exist;
			}
			set {
				overwrite_file_to_move_if_exist = value;
			}
		}

		bool append_file_on_compress_if_exist;
		[DraberixTestProperty]
		public bool APPEND_FILE_ON_COMPRESS_IF_EXIST {
			get {
				return append_file_on_compress_if_exist;
			}
			set {
				append_file_on_compress_if_exist = value;
			}
		}

		bool overwrite_file_to_decompress_if_exist;
		[DraberixTestProperty]
		public bool OVERWRITE_FILE_TO_DECOMPRESS_IF_EXIST {
			get {
				return overwrite_file_to_decompress_if_exist;
			}
			set {
				overwrite_file_to_decompress_if_exist = value;
			}
		}

		bool overwrite_file_to_rename_if_exist;
		[DraberixTestProperty]
		public bool OVERWRITE_FILE_TO_RENAME_IF_EXIST {
			get {
				return overwrite_file_to_rename_if_exist;
			}
			set {
				overwrite_file_to_rename_if_exist = value;
			}
		}

		bool overwrite_file_to_write_if_exist;
		[DraberixTestProperty]
		public bool OVERWRITE_FILE_TO_WRITE_IF_EXIST {
			get {
				return overwrite_file_to_write_if_exist;
			}
			set {
				overwrite_file_to_write_if_exist = value;
			}
		}

		bool append_file_on_write_if_exist;
		[DraberixTestProperty]
		public bool APPEND_FILE_ON_WRITE_IF_EXIST {
			get {
				return append_file_on_write_if_exist;
			}
			set {
				append_file_on_write_if_exist = value;
			}
		}

		bool delete_recursive_to_delete;
		[DraberixTestProperty]
		public bool DELETE_RECURSIVE_TO_DELETE {
			get {
				return delete_recursive_to_delete;
			}
			set {
				delete_recursive_to_delete = value;
			}
		}

		bool ignore_reading_unfound_file;
		[DraberixTestProperty]
		public bool IGNORE_READING_UNFOUND_FILE {
			get {
				return ignore_reading_unfound_file;
			}
			set {
				ignore_reading_unfound_file = value;
			}
		}

		/// <summary>
		/// Because the class is marked Serializable, serialization captures these private backing
		/// fields, not the properties.
		/// </summary>
		SerializeFormat xml_default_serialize_format;
		[DraberixTestProperty]
		public SerializeFormat XML_DEFAULT_SERIALIZE_FORMAT {
			get {
				return xml_default_serialize_format;
			}
			set {
				xml_default_serialize_format = value;
			}
		}
		#endregion
	}
}
