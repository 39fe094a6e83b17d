using System.Text;
namespace DBSqlSpace {
	public static class DB{
		/// <summary>
		/// To search the single quotes in the sql strings and after each on, add
		/// another single quote, see http://download.Oracle.com/docs/cd/B10500_01/server.920/a96540/ch1sql.htm 
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static string quotes(string str)
    {
      StringBuilder sb=new StringBuilder();
      char quote='\'';
      char[] chs=str.ToCharArray();
      foreach(char ch in chs)
      {
        if(ch==quote)
        {
          sb.Append("''");
        }
        else
        {
          sb.Append(ch);
          
        }
      }
      return sb.ToString();
      
		}
		
  }
}
