/*
 * Defines two exception types that keep their details in private fields and give them back through
 * accessor methods: one an error number and message, the other an HTTP status code, an endpoint
 * string and a message.
 */
using System;
namespace com.amazon.s3 {
	
	public class CalvotecException : Exception {
		
		Exception ex;
		
		public CalvotecException(int err, String msg) {
			ex=new Exception(msg);
			ex.Data.Add("ErrorNumber", err);
		}

    public int ErrorNumber()
		{
			// The constructor stored the number as a boxed int under this key, so the cast unboxes
			// it.
			return (int)ex.Data["ErrorNumber"];
		}
		
		public string ErrorMessage()
		{
			return ex.Message;
		}
		
	}

	public class RedirectException : Exception {
		
		Exception ex;
		string endpoint;
		System.Net.HttpStatusCode status;

		public RedirectException(System.Net.HttpStatusCode stat, String end, String msg) {
			ex=new Exception(msg);
      		endpoint=end;
      		status=stat;
    	}

    public System.Net.HttpStatusCode Status()
		{
			return status;
		}

    public String Endpoint()
  	{
 		  return endpoint;
  	}
		public string ErrorMessage()
		{
			return ex.Message;
		}
			
	}
}
