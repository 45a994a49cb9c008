namespace Draberix.Framework.Update.Properties
{
    /// <summary>
    /// Where the update package is fetched from and saved to (the Concentrador's update window, the PDV start-up check).
    /// </summary>
    public class UpdateSetting
    {
        public string UPDATE_DOWNLOAD_PATH { get; set; }
        public string UPDATE_SERVER_FILE_URL { get; set; }
        public string UPDATE_SERVER_USERNAME { get; set; }
        public string UPDATE_SERVER_PASSWORD { get; set; }
        public bool CAN_DOWNLOAD_LATEST_VERSION { get; set; }
        public bool CHECK_UPDATE_ONLINE { get; set; }
    }
}
