/*
 * Abort error that passes its code and message to SissleException.
 */
using System;
using AmazonFileSystem;
namespace com.amazon.s3 {
	public class SissleAbortException : SissleException {
		public  SissleAbortException( int err, String msg ) : base( err, msg ) {
		}
	}
}
