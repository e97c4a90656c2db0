/*
 * Carries the outcome of an AWS call as an Error plus optional data, the data holding a text
 * payload, an optional content type and a boolean flag.
 */
using Sky.NetCore.Exception;

namespace Sky.NetCore.Aws
{
    public class AWSResponse
    {
        public AWSResponse() { }

        /// <summary>
        /// Leaves Data null, for a response that carries only an error.
        /// </summary>
        public AWSResponse(Error err) : this(err, null) { }

        public AWSResponse(Error err, AWSResponseData? data)
        {
            Error = err;
            Data = data;
        }

        public Error Error { get; set; }        

        public AWSResponseData? Data { get; set; }       
    }

    public class AWSResponseData
    {
        private AWSResponseData() { }

        public AWSResponseData(string data)
        {
            TextData = data;
            // Data built from text starts with the flag false; only assigning the property changes
            // it.
            BooleanData = false;
        }

        public string TextData { get; set; }

        public string? ContentType { get; set; }
        
        public bool BooleanData { get; set; }
    }
}
