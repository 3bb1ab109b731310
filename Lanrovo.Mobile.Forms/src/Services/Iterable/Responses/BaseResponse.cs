/*
 * Response shape with a code, a message and untyped parameters, all of them settable.
 */
using System;

namespace Lanrovo.Mobile.Forms.Services.Iterable.Responses
{
    public class BaseResponse
    {
        public string Code { get; set; }
        public string Msg { get; set; }
        public Object Params { get; set; }
    }
}
