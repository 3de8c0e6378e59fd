/*
 * Property-only classes that carry the server's JSON replies and requests: status messages, a
 * generic data wrapper, folder and file rows, the work log entry and the server settings. One Data
 * class serves for both folders and files, and FSORTID tells them apart.
 */
using System.Collections.Generic;

namespace project_1.Model
{
    /// <summary>
    /// 服务器返回的消息
    /// </summary>
    public class Message
    {
        /// <summary>
        /// The main window treats 200 as success when adding a work log.
        /// </summary>
        public int status { get; set; }
        public string msg { get; set; }
    }

    /// <summary>
    /// 服务器返回的数据
    /// </summary>
    public class BaseData<T>
    {
        public T data { get; set; }
    }

    /// <summary>
    /// 信息介绍图片
    /// </summary>
    public class ImgInfo
    {
        public string FPIC { get; set; }
    }

    /// <summary>
    /// 云目录或云目录文件列表
    /// </summary>
    public class Datas : Message
    {
        /// <summary>
        /// Adds the row list to Message's status and msg, so one reply carries both the outcome and
        /// the rows.
        /// </summary>
        public List<Data> data { get; set; }
    }

    /// <summary>
    /// 云目录（FSORTID 为空）或文件（FSORTID 为所在目录的 FID）
    /// </summary>
    public class Data
    {
        /// <summary>
        /// Kept as text: folders and files are linked by comparing a file's FSORTID with a folder's
        /// FID as strings.
        /// </summary>
        public string FID { get; set; }
        public string FNAME { get; set; }
        public string FSORTID { get; set; }
    }

    /// <summary>
    /// 工作日记
    /// </summary>
    public class Worker
    {
        public string fbrand { get; set; }
        public string fpn { get; set; }
        public string fvendor { get; set; }
        public string fsn { get; set; }
        public string fdate { get; set; }
        public string fnumber { get; set; }
        public string fdes { get; set; }
        public string fdescript { get; set; }
    }

    /// <summary>
    /// 服务器信息
    /// </summary>
    public class Server
    {
        public string emailAcount { get; set; }
        public string emailPassword { get; set; }
        public string reciver { get; set; }
        public string box_v1_ver { get; set; }
        public string box_v2_ver { get; set; }
        /// <summary>
        /// Opened by the update button when the user agrees to update.
        /// </summary>
        public string downloadUrl { get; set; }
    }
}
