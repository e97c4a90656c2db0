/*
 * Wraps API results together with an API version. The base envelope holds either a raw result from
 * Ok or a ResponseItem carrying errors. The generic envelope holds a list of ResponseItem<T>, each
 * with a body, an HTTP status and errors. It counts items whose status lies in 200–299 as
 * successes and all others as failures. Callers build one through the static factories, or through
 * the parameterless constructor followed by AddResponseItem calls.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Sky.NetCore.Exception;

namespace Sky.NetCore.Net
{
    public class ResponseEnvelope
    {
        /// <summary>
        /// Protected, so envelopes come only from the factories or from derived constructors.
        /// </summary>
        protected ResponseEnvelope(object ResponseData, int apiVersion)
        {
            this.ResponseData = ResponseData;
            this.ApiVersion = apiVersion;

        }

        public object ResponseData { get; }

        public int ApiVersion { get; set; }

        public static ResponseEnvelope Ok(object result, int apiVersion)
        {
            return new ResponseEnvelope(result, apiVersion);
        }

        /// <summary>
        /// Only this overload defaults apiVersion to 0. A null error gives an item whose Errors
        /// list is empty.
        /// </summary>
        public static ResponseEnvelope Error(Error error, int apiVersion = 0)
        {
            var responseItem = new ResponseItem(error);
            return new ResponseEnvelope(responseItem, apiVersion);
        }
        /// <summary>
        /// A null list leaves the item's empty Errors list in place. A non-null list is stored by
        /// reference, not copied.
        /// </summary>
        public static ResponseEnvelope Error(List<Error> errors, int apiVersion)
        {
            var responseItem = new ResponseItem(errors);
            return new ResponseEnvelope(responseItem, apiVersion);
        }

        public static ResponseEnvelope Error<T>(ResponseItem<T> responseItem, int apiVersion)
        {
            return new ResponseEnvelope(responseItem, apiVersion);
        }

    }

    public class ResponseEnvelope<T> : ResponseEnvelope
    {

        /// <summary>
        /// The per-item results; both constructors store a List&lt;ResponseItem&lt;T&gt;&gt;.
        /// </summary>
        public new List<ResponseItem<T>> ResponseData => (List<ResponseItem<T>>)base.ResponseData;

        public int SuccessCount { get; private set; } = 0;
        public int FailureCount { get; private set; } = 0;


        protected ResponseEnvelope(List<ResponseItem<T>> responseItems, int apiVersion) : base(responseItems, apiVersion)
        {
            if (responseItems != null)
            {
                // Counts come from the statuses at construction; for example, statuses 200, 204
                // and 404 give SuccessCount 2 and FailureCount 1. A null list leaves both counts
                // at 0.
                SuccessCount = responseItems.Count(i => (int)i.Status >= 200 && (int)i.Status < 300);
                FailureCount = responseItems.Count - SuccessCount;

            }

        }

        public ResponseEnvelope() : base(new List<ResponseItem<T>>(), 0)
        { }

        public void AddResponseItem(T body, HttpStatusCode status, List<Error> errors)
        {
            var responses = ResponseData;

            // Null or empty errors give the item its own fresh Errors list; otherwise the caller's
            // list is stored in the item.
            if (errors == null || errors.Count == 0)
                responses.Add(new ResponseItem<T>(body, status));
            else
                responses.Add(new ResponseItem<T>(body, status, errors));

            // Applies the same 2xx rule as the constructor to each added item, so the counts stay
            // in step with ResponseData.
            if ((int)status >= 200 && (int)status < 300)
                SuccessCount++;
            else
                FailureCount++;
        }
        public void AddResponseItem(T body, HttpStatusCode status, Error error)
        {
            var errors = new List<Error>();
            if (error != null)
                errors.Add(error);

            this.AddResponseItem(body, status, errors);
        }

        public void AddResponseItem(T body, HttpStatusCode status)
        {
            this.AddResponseItem(body, status, new List<Error>());
        }

        /// <summary>
        /// Unlike the other overloads, this one appends the item as given and leaves SuccessCount
        /// and FailureCount unchanged.
        /// </summary>
        public void AddResponseItem(ResponseItem<T> responseItem)
        {
            var responses = ResponseData;

            responses.Add(responseItem);

        }

        /// <summary>
        /// The new modifier hides the base Ok, and the counts are computed from the list that is
        /// passed in.
        /// </summary>
        public static new ResponseEnvelope<T> Ok(List<ResponseItem<T>> responseItems, int apiVersion)
        {
            return new ResponseEnvelope<T>(responseItems, apiVersion);
        }

    }

    public class ResponseItem
    {
        /// <summary>
        /// Starts as an empty list, so AddError works on an item built without errors.
        /// </summary>
        public List<Error> Errors { get; set; } = new List<Error>();

        public ResponseItem()
        { }
        public ResponseItem(Error error)
        {
            if (error != null)
                this.Errors.Add(error);
        }

        public ResponseItem(List<Error> errors)
        {

            if (errors != null)
                this.Errors = errors;

        }

        public void AddError(Error error)
        {
            this.Errors.Add(error);
        }
    }

    public class ResponseItem<T> : ResponseItem
    {
        public T Body { get; set; }

        public HttpStatusCode Status { get; set; }

        public ResponseItem(T body)
        {
            this.Body = body;
        }
        public ResponseItem(T body, HttpStatusCode status) : this(body)
        {
            this.Status = status;
        }

        public ResponseItem(T body, HttpStatusCode status, Error error) : this(body, status)
        {
            if (error != null)
                this.Errors.Add(error);
        }
        /// <summary>
        /// Replaces the empty list with the caller's list when that list is non-null.
        /// </summary>
        public ResponseItem(T body, HttpStatusCode status, List<Error> errors) : this(body, status)
        {
            if (errors != null)
                this.Errors = errors;
        }

    }

}
