/*
 * Abort error that passes its code and message to CalvotecException.
 */
using System;
using AmazonFileSystem;
namespace com.amazon.s3 {
	public class SissleAbortException : CalvotecException {
		public  SissleAbortException( int err, String msg ) : base( err, msg ) {
		}
	}
}
