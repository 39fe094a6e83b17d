namespace com.amazon.s3 {
	/**
	 * To split a file into pieces
	 */

	internal class splitCell{
		
		public long start;
		
		public long end;
		
		public int done; // if this is done, then need not to be tested again after re-tries
		
		public splitCell(){
			start=0;
			end=0;
			done=0;
		}
		
		public splitCell(long start, long end){
			this.start=start;
			this.end=end;
			this.done = 0;
		}
		
	}
}
