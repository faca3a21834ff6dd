/*
 * Two serializable message shapes with public settable properties. ShareMessage carries a type,
 * content and Uid, and its Status starts as true. BroadMessage carries an id, type, title and
 * content, plus a creation time.
 */
using System;

namespace Common
{
    /// <summary>
    /// 推荐分享
    /// </summary>
    [Serializable]
    public class ShareMessage
    {
        bool _Status = true;

        /// <summary>
        /// 状态
        /// </summary>
        public bool Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        /// <summary>
        /// 消息类型
        /// </summary>
        public string MsgType { get; set; }

        /// <summary>
        /// 消息体
        /// </summary>
        public string MsgContent { get; set; }

        /// <summary>
        /// Uid
        /// </summary>
        public string Uid { get; set; }
    }

    [Serializable]
    public class BroadMessage
    {
        public int Id { get; set; }

        public string Content { get; set; }

        public int Type { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// Defaults to the local clock at construction, so an unset Time records when the object
        /// was created.
        /// </summary>
        public DateTime Time { get; set; } = DateTime.Now;
    }
}
