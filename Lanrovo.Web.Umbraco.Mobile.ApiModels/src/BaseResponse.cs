/*
 * API response envelope: BaseResponse carries status messages and a cache expiry, and
 * BaseResponse<T> adds a typed Data payload. Each StatusMessage has an error code, a severity type
 * and text. The three count properties and FriendlyStatusMessages are computed from Messages on
 * every read, so they reflect the list as it is at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class StatusMessage
    {
        public ErrorCodeType ErrorCode { get; set; }
        public MessageType Type { get; set; }
        public string Message { get; set; }
    }

    public class BaseResponse
    {
        #region Constructors

        public BaseResponse()
        {
            Messages = new List<StatusMessage>();

            // Defaults to five minutes after construction in UTC, so an instance built at 12:00
            // UTC expires at 12:05; callers may overwrite it.
            CacheExpiration = DateTime.UtcNow.AddMinutes(5);
        }

        #endregion

        #region Properties

        public List<StatusMessage> Messages { get; set; }

        public DateTime CacheExpiration { get; set; }

        public int ErrorCount => Messages.Count(p => p.Type == MessageType.Error);

        public int WarningCount => Messages.Count(p => p.Type == MessageType.Warning);

        public int InformationCount => Messages.Count(p => p.Type == MessageType.Information);

        public string FriendlyStatusMessages
        {
            get
            {
                var sb = new StringBuilder();

                // A null or empty list yields the fixed text with no newline; otherwise each
                // message gets its own line, so messages A and B give "A", newline, "B", newline.
                if (Messages == null || Messages.Count == 0)
                {
                    sb.Append("No error messages returned");

                    return sb.ToString();
                }

                foreach (var item in Messages)
                {
                    sb.AppendLine(item.Message);
                }

                return sb.ToString();
            }
        }
        #endregion
    }

    public class BaseResponse<T> : BaseResponse
    {
        #region Constructors
        public BaseResponse()
        {
            Data = default(T);
        }
        #endregion

        #region Properties
        public T Data { get; set; }
        #endregion
    }
}
