/*
 * Plain option records: a set of timeout values and a pair of crypto strings, each with a default
 * constructor that chains to the parameterised one.
 */
namespace OptionsSpace {
	public class Timeouts {
		public int TimeOut;
		public int ResponseTimeout     = 300000;
		public int ReadWriteTimeout;
		public int RequeststreamTimeout = -1;
		/// <summary>
		/// The default passes zeros for TimeOut and ReadWriteTimeout; the other two fields keep
		/// their initialisers.
		/// </summary>
		public Timeouts() : this(0,0) {}
		public Timeouts(int _TimeOut, int _ReadWriteTimeOut) {
			this.TimeOut          = _TimeOut;
			this.ReadWriteTimeout = _ReadWriteTimeOut;
		}
	}
	public class CryptoArrays {
		public string CryptoStreamKeyPassword;
		public string CryptoStreamInitialVector;
		public CryptoArrays() : this("","") {
		}
		/// <summary>
		/// Parameter order is (iv, pass), so CryptoArrays("a", "b") stores "a" as the initial
		/// vector and "b" as the password.
		/// </summary>
		public CryptoArrays(string iv, string pass) {
			CryptoStreamKeyPassword   = pass;
			CryptoStreamInitialVector = iv;
		}

	}
}
