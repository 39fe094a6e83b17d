/*
 * Models access-control policies parsed from policy XML and persists them in three SQLite tables.
 * AccessControlLists keys AccessControlList objects by name; each list holds an owner, a canned
 * setting and ACL grants keyed by their list-box name. DBCreate cascades down the three types,
 * dropping and recreating each table. DBStore walks the same tree, writing a name row, a list row
 * and then grant rows that point back to the list through its rowid, and DBLoad reads them back in
 * that order. ACL also rebuilds Grantee and AccessControlPolicy opening tags from attributes kept
 * while parsing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using SQLiteWrap.NET;
using DBSqlSpace;
namespace com.amazon.s3
{
    /// <summary>
    /// Holds one XML attribute as plain strings so it can be written back into a tag or stored in a
    /// table column.
    /// </summary>
    public struct NameValue
    {
        public string Name;
        public string Value;
        public NameValue(string n, string v)
        {
            Name = n;
            Value = v;
        }
    }

    //<AccessControlList>   not really any attributes at this node
    //<Owner>               2
    //       <ID>
    //       <DisplayName>
    //<AccessControlList>   
    //       <Grant>          multiple of these...  n
    //            <Grantee>   3
    //                <ID or URI or EmailAddress>
    //                //Attributes http://www.w3.org/2001/XMLSchema-instance
    //                //Grantee xsi:type="CanonicalUser"
    //            </Grantee>
    //            <Permission>
    //        <Grant>
    //</AccessControlList>
   
    public class AccessControlLists
    {
        /// <summary>
        /// Sorted by name; DBLoad looks up each child row by this key, so a key should equal the
        /// Name of the list stored under it.
        /// </summary>
        private System.Collections.Generic.SortedList<String, AccessControlList> aCLists;

        public System.Collections.Generic.SortedList<String, AccessControlList> ACLists
        {
            get { return aCLists; }
            set { aCLists = value; }
        }


        public AccessControlLists()
            
        {
            this.aCLists = new System.Collections.Generic.SortedList<String, AccessControlList>();
        }

	    //-------------------------------------------------------------------------------	
        private static String AccessControlListsTableName = "AccessControlLists";
        /// <summary>
        /// Single column holding the list names that DBLoad later iterates.
        /// </summary>
        private static String[] AccessControlListsVariableNames = 
                        {"nameList"};    
	    //-------------------------------------------------------------------------------	
        public static void DBCreate(SQLiteClient db)
	    {
            // DROP RIGHT WAY
            try
            {
                // A failing drop, for instance on first run when the table does not exist yet, is
                // ignored so creation always goes ahead.
                db.Execute("drop table " + AccessControlListsTableName);
            }
            catch
            { } //NOP

            // CREATE
            sqlbuilder sqlb = new sqlbuilder();
            // The column set comes from AccessControlListsVariableNames, so changing that array
            // changes both the schema and the value order insertStrings expects.
            String sql = sqlb.createString(AccessControlListsTableName, AccessControlListsVariableNames , false);
            db.Execute(sql);

            // Child tables are recreated as well, so calling this wipes every stored list and
            // grant.
            AccessControlList.DBCreate( db );
        
	     }
	    //-------------------------------------------------------------------------------	
		public void DBStore(SQLiteClient db)
		{
			// Writes one name row per key, each followed at once by that list's own row and its
			// grants; a SQLite failure is shown to the user and then rethrown to the caller.
			try
			{

                foreach (String key in aCLists.Keys)
                {
                    // insertStrings takes values in column order; here the only value is the key
                    // itself.
                    string[] values = { key };
                    sqlbuilder sqlb = new sqlbuilder();

                    String sql = sqlb.insertStrings(AccessControlListsTableName, values);
                    db.Execute(sql);

                    aCLists[key].DBStore(db);
                }
            }
                catch (SQLiteException e)
			{
                MessageBox.Show("DBStore::DataBase failure", e.Message+ " - " + db.errorMessage, MessageBoxButtons.OK);
       
                throw;
			}
		}
	    //-------------------------------------------------------------------------------	

        public void DBLoad(SQLiteClient db)
		{   
            // db SELECT 
			SQLiteResultSet rs = db.Execute("SELECT  * FROM " + AccessControlListsTableName + " ORDER BY 'nameList';");
            
            // The collection is replaced, not merged, so loading discards whatever was held
            // before; a name stored twice makes Add throw ArgumentException.
            aCLists = new System.Collections.Generic.SortedList<String, AccessControlList>();

            // Iterate result set
            while (rs.IsMoreData)
            {
                System.Collections.ArrayList row = rs.GetRow();
                int offset = 0;      // by name..


                // First column is nameList; the same string selects the matching AccessControlList
                // row.
                string nameList = (String)row[offset++];

                AccessControlList aCL = new AccessControlList();

                // If no row, or more than one row, carries this name, the new list keeps its
                // constructor defaults and has no grants.
                aCL.DBLoad(db, nameList);

                aCLists.Add(nameList, aCL);

           }
       }
    }

    //<AccessControlList>   not really any attributes at this node
    //<Owner>               2
    //       <ID>
    //       <DisplayName>
    public class AccessControlList
    {
        /// <summary>
        /// Defaults to "FromS3"; stored in the nameList column and used by DBLoad as the lookup
        /// key.
        /// </summary>
        private String name;   // Our own key for our SortedList
        private bool canBtn;       // FALSE: PRIVATE TRUE: PUBLIC_READ
        private String canned;     // "private" or "public-read" 
        private Owner owner;
        /// <summary>
        /// Grants keyed by their NameForListBox text, so they iterate in string order: "10" sorts
        /// before "2".
        /// </summary>
        private System.Collections.Generic.SortedList<String, ACL> aCLs;
        //Aatributes<AccessControlPolicy xmlns="http://s3.amazonaws.com/doc/2006-03-01/">
        private List<NameValue> aclPolicyAtrribute;

        public String Name
        {
            get { return name; } 
            set{name = value;} 
        }
        public bool CanBtn
        {
            get { return canBtn; }
            set { canBtn = value; }
        }
        public String Canned
        {
            get { return canned; }
            set { canned = value; }
        }
        public Owner Owner
        {
            get { return owner; }
            set { owner = value; }
        }
        public System.Collections.Generic.SortedList<String, ACL> ACLs
        {
            get { return aCLs; }
            set { this.aCLs = value; }
        }


        /// <summary>
        /// Appends a copy of each attribute's name and value; the list is never cleared, so
        /// assigning twice repeats every attribute.
        /// </summary>
        public System.Xml.XmlAttributeCollection AccessControlPolicyAttribute
        {
            set
            {
                for (int i = 0; i < value.Count; i++)
                {
                    this.aclPolicyAtrribute.Add(new NameValue(value[i].Name, value[i].Value));
                }
            }
        }

        /// <summary>
        /// Defaults describe a private list with an empty owner and no grants: canBtn false pairs
        /// with canned "private".
        /// </summary>
        public AccessControlList():base()
        {
            this.ACLs = new System.Collections.Generic.SortedList<String, ACL>();
            this.aclPolicyAtrribute = new List<NameValue>();
            this.owner = new Owner();
            this.canBtn = false;
            this.canned = "private";

            this.name = "FromS3";

        }

        /// <summary>
        /// Writes only the opening tag with the kept attributes, e.g. one xmlns attribute gives
        /// &lt;AccessControlPolicy xmlns="..." &gt;; no closing tag is written here.
        /// </summary>
        public  System.Text.StringBuilder startAccessControlPolicy(System.Text.StringBuilder sbxml)
        {
            sbxml.Append("<AccessControlPolicy");
            for (int i=0; i< aclPolicyAtrribute.Count; i++)
            {
                sbxml.Append(" ").Append(this.aclPolicyAtrribute[i].Name).Append("=");
                sbxml.Append("\"").Append(this.aclPolicyAtrribute[i].Value).Append("\"");
            }
            sbxml.Append(" >");
            return sbxml;
        }
	    //-------------------------------------------------------------------------------	
        private static String AccessControlListTableName = "AccessControlList";
        /// <summary>
        /// Column order here is the order DBStore writes values and the order DBLoad reads them
        /// after rowid.
        /// </summary>
        private static String[] AccessControlListVariableNames = 
                        {"nameList","canBtn","canned", "ownerId" ,"ownerName"};    
	    //-------------------------------------------------------------------------------	
        public static void DBCreate(SQLiteClient db)
	    {
            // DROP RIGHT WAY
            try
            {
                // Dropping fails when the table is absent, as on first run; that failure is
                // ignored.
                db.Execute("drop table " + AccessControlListTableName);
            }
            catch
            { } //NOP

            // CREATE
            sqlbuilder sqlb = new sqlbuilder();
            String sql = sqlb.createString(AccessControlListTableName, AccessControlListVariableNames , false);
            db.Execute(sql);

            // The grant table is rebuilt too, which removes every stored grant.
            ACL.DBCreate( db );
        
	     }
	    //-------------------------------------------------------------------------------	
		public void DBStore(SQLiteClient db)
		{
			//"'nameList','canBtn','canned','ownerId' ,'ownerName'
				String[] values = {name,canBtn?"true":"false",canned, owner.Id, owner.DisplayName};
				// canBtn is saved as the text "true" or "false", and DBLoad treats anything other
				// than "true" as false.
				sqlbuilder sqlb = new sqlbuilder();

                String sql = sqlb.insertStrings(AccessControlListTableName, values);
                db.Execute(sql);

				// The new row's rowid becomes parentRowId on each grant row, which is how
				// ACL.DBLoadArr finds them again; it is read right after this insert so it refers
				// to this row.
				int rowid = db.LastInsertID();

                foreach (String key in aCLs.Keys)
                    aCLs[key].DBStore(db,key,rowid);
		}
	    //-------------------------------------------------------------------------------	

		public void DBLoad(SQLiteClient db, String parentKey)
		{
			// Single quotes in the key are doubled and a null key becomes an empty string, so
			// names containing apostrophes still match.
			String sql = "SELECT  rowid,* " + " FROM " + AccessControlListTableName + " WHERE nameList = '" + (parentKey ?? "").Replace("'", "''") + "';";

			
			SQLiteResultSet rs = db.Execute(sql);
            
            // Exactly one row is required; with none, or with the name stored twice, this list
            // keeps its current values and loads no grants.
            if ( rs.Rows.Count != 1)
            {
                // no one..
                return;
            }
                
			while (rs.IsMoreData)
			{
                System.Collections.ArrayList row = rs.GetRow();
				int offset = 0;
            
				// rowid comes first because the query selects it before *, so every later column
				// is shifted by one.
				int rowid = int.Parse((String)row[offset++]);
				name = (String)row[offset++];
				canBtn = (String)row[offset++] == "true";
				canned = (String)row[offset++];
				owner.Id = (String)row[offset++];
				owner.DisplayName = (String)row[offset++];

                // Get KIDS
                System.Collections.ArrayList aCLsArr = ACL.DBLoadArr(db, rowid);

                // Each raw row from ACL.DBLoadArr becomes an ACL; Add throws ArgumentException if
                // two grants share a NameForListBox.
                foreach (System.Collections.ArrayList anACL in aCLsArr)
                { 
                    ACL aCL = new ACL();
                    aCL.DBLoad(anACL);

                    aCLs.Add(aCL.NameForListBox, aCL);
                }
            }
		}

    }

 
    public class ACL
    {
	    //-------------------------------------------------------------------------------	
        public static int TypeGranteeToInt(TypeGrantee tg)
        {
            return (int)tg;
        }
        /// <summary>
        /// Maps a stored granteeType column back to the enum: "true", "1" and any integer other
        /// than 2 or 3 give FullID, "2" gives Group, "3" gives EMail; other text makes int.Parse
        /// throw FormatException.
        /// </summary>
        public static TypeGrantee IntToTypeGrantee(String stype)
        {
            if ( stype == "true")
                 return TypeGrantee.FullID;
            
                int type = int.Parse(stype);
                switch (type)
                {
                    case 1: 
                        return TypeGrantee.FullID;
                    case 2:
                        return TypeGrantee.Group;
                    case 3:
                        return TypeGrantee.EMail;
                }
                return TypeGrantee.FullID;
        }

	    //-------------------------------------------------------------------------------	
        public static int cnt = 0;

        #region "AmazonS3"
        /// <summary>
        /// The numeric values are what DBStore writes, so renumbering them would change the meaning
        /// of stored rows.
        /// </summary>
        public enum TypeGrantee : int
        { FullID = 1, Group = 2, EMail = 3 };  // Owner|Group|EMail
        private TypeGrantee granteeType; // 


        /// <summary>
        /// Filled from XML only for ID grantees; Group and EMail grantees keep an empty Owner, and
        /// only its Id is persisted.
        /// </summary>
        private Owner owner;
        private String nameForListBox;
        private String permission;  // READ WRITE

        public TypeGrantee GranteeType
        {
            get { return granteeType; }
            set { granteeType = value; }
        }

        /// <summary>
        /// Owner if Owner defined as Owner
        /// </summary>
        public Owner Owner
        {
            get { return this.owner; }
            set { this.owner = value; }
        }

        /// <summary>
        /// nameForListBox in "All Users" or other formatted
        /// nice name as the display value for list boxes
        /// </summary>
        public String NameForListBox
        {
            get { return nameForListBox; }
            set { nameForListBox = value; }
        }

        /// <summary>
        /// Granted permission, e.g. READ or WRITE
        /// </summary>
        public String Permission
        {
            get { return permission; }
            set { this.permission = value; }
        }



        #endregion   
        
        #region "YahooS3 and Owner Like"
        // Owner Like
        // Yahoo S3 ...
        public String Id
        {
            // Reads through owner, so for Group and EMail grantees this is whatever an empty Owner
            // holds.
            get  { return owner.Id;}
        }

        private String email;
        public String Email
        {
            get { return email; }
            set { email = value; }
        }

        private String uri;
        public String Uri
        {
            get { return uri; }
            set { uri = value; }
        }
        private String uriXsiType;
        public String UriXsiType
        {
            get { return uriXsiType; }
            set { uriXsiType = value; }
        }

        public String DisplayName
        {
            get { return owner.DisplayName;}
        }
         #endregion
    
    #region "Grantee 2nd..."
    //<Grantee 
        //http://www.w3.org/2001/XMLSchema-instance
        //<Grantee xsi:type="CanonicalUser"/>
        private List<NameValue> granteeAtrribute;
        /// <summary>
        /// Returns the live list, so callers can change the attributes that startGrantee writes and
        /// DBStore saves.
        /// </summary>
        public List<NameValue> GranteeAtrribute
        {
            get { return this.granteeAtrribute; }
        }
        #endregion

        /// <summary>
        /// Defaults to an empty FullID grant with no permission, URI or email.
        /// </summary>
        public ACL()
            : base()
        {
            this.granteeAtrribute = new List<NameValue>();
            this.uri = "";
            this.email = "";
            this.owner = new Owner();
            this.nameForListBox = "";
            this.permission = "";
            this.uriXsiType = "";
            this.granteeType = ACL.TypeGrantee.FullID;

        }

        /// <summary>
        /// Copies a: the attribute list is shared with a, the Owner is a copy of its own, so an ID
        /// or name typed for one ACL does not show in the other.
        /// </summary>
        public ACL(ACL a)
        {
            this.granteeAtrribute = a.granteeAtrribute;
            this.uri  = a.uri;
            this.email  = a.email;
            this.owner  = new Owner(a.owner.Id, a.owner.DisplayName);
            this.nameForListBox  = a.nameForListBox;
            this.permission  = a.permission;
            this.uriXsiType = a.uriXsiType;
            this.granteeType = a.granteeType;
        }

        /// <summary>
        /// Reads one Grant element: the Grantee child supplies attributes, type and identity, the
        /// Permission child supplies the permission text, and other children are ignored.
        /// </summary>
        public ACL(System.Xml.XmlNode node):base()
        {
            this.granteeAtrribute = new List<NameValue>();
            this.owner = new Owner();
            // Incremented before use, so after a reset to -1 the first grant is named "0".
            ACL.cnt++;
            this.nameForListBox = cnt.ToString();
            foreach (System.Xml.XmlNode child in node.ChildNodes)
            {
                if (child.Name.Equals("Grantee"))
                {
                    for (int i = 0; i < child.Attributes.Count; i++)
                    {
                        this.granteeAtrribute.Add(new NameValue(child.Attributes[i].Name, child.Attributes[i].Value));
                    }
                    // The second attribute's value is taken as the xsi type, e.g. attributes
                    // xmlns:xsi and xsi:type="CanonicalUser" give CanonicalUser; with fewer than
                    // two attributes "NOT FOUND" is stored instead.
                    if (granteeAtrribute.Count > 1)
                    {
                        this.UriXsiType = granteeAtrribute[1].Value; // xsi:type = "CanonicalUser" 
                    }
                    else
                    {
                        this.UriXsiType = "NOT FOUND";
                    }
                    
                    foreach (System.Xml.XmlNode n in child.ChildNodes)
                    {
                        if (n.Name.Equals("ID"))
                        {
                            this.granteeType = ACL.TypeGrantee.FullID;
                            // The whole Grantee element is passed to Owner, not the ID child
                            // alone.
                            this.owner =  new Owner(child);
                            continue;
                        }
                        else
                        {
                            if (n.Name.Equals("URI"))
                            {
                                // no need for Owner..  uri is instead...
                                this.granteeType = ACL.TypeGrantee.Group;
                                // For a URI grantee the owner stays empty and the group is
                                // identified by this text alone.
                                this.uri = n.InnerText;
                                continue;
                            }
                            else
                            {
                                if (n.Name.Equals("EmailAddress"))
                                {
                                    this.granteeType = ACL.TypeGrantee.EMail;
                                    this.email = n.InnerText;
                                    continue;
                                }
                            }
                        }
                    }
                    continue;
                }
                if (child.Name.Equals("Permission"))
                {
                    this.permission = child.InnerText;
                }
            }
        }
	    //-------------------------------------------------------------------------------	
        public System.Text.StringBuilder startGrantee(System.Text.StringBuilder sbxml, String str)
        {
            // Rewrites the Grantee opening tag: the first kept attribute keeps its own value and
            // every later one gets str, e.g. str "Group" turns xsi:type="CanonicalUser" into
            // xsi:type="Group".
            sbxml.Append("<Grantee");
            for (int i = 0; i < GranteeAtrribute.Count; i++)
            {
                sbxml.Append(" ").Append(GranteeAtrribute[i].Name).Append("=");
                if (i == 0)
                    sbxml.Append("\"").Append(GranteeAtrribute[i].Value).Append("\"");
                else
                    sbxml.Append("\"").Append(str).Append("\"");
            }
            sbxml.Append(" >");
            return sbxml;
        }
        //-------------------------------------------------------------------------------	
        private static String ACLListName = "ACLLists";
        /// <summary>
        /// Seven fixed columns are followed by four name/value slot pairs for Grantee attributes
        /// and the e-mail address; DBStore and DBLoad both depend on this order and count.
        /// </summary>
        private static String[] ACLNames =
                        {"parentRowId" ,"nameForListBox","uri" ,"owner" ,"permission" ,"uriXsiType" ,"granteeType",
                            "Name0","Value0","Name1","Value1","Name2","Value2","Name3","Value3","email"};
        //-------------------------------------------------------------------------------	
        public static void DBCreate(SQLiteClient db)
        {
            // DROP RIGHT WAY
            try
            {
                db.Execute("drop table " + ACLListName);
            }
            catch
            { } //NOP

            // CREATE
            sqlbuilder sqlb = new sqlbuilder();
            // Drop-then-create runs on every call, so stored grants do not survive DBCreate.
            String sql = sqlb.createString(ACLListName, ACLNames, false);
            db.Execute(sql);


        }
        //-------------------------------------------------------------------------------	
        public void DBStore(SQLiteClient db, String nameList, int rowid)
        {
            //"parentRowId" ,"nameForListBox","uri" ,"owner" ,"permission" ,"uriXsiType" ,"granteeType",
            //        "Name0","Value0","Name1","Value1","Name2","Value2","Name3","Value3"
            String[] values = {	rowid.ToString(),
                            this.nameForListBox, 
                            this.uri,
                            this.owner.Id,
				            this.permission, 
				            this.uriXsiType, 
				            ACL.TypeGranteeToInt(this.granteeType).ToString(),
                            "Name0","Value0","Name1","Value1","Name2","Value2","Name3","Value3", this.email};

                sqlbuilder sqlb = new sqlbuilder();


                // Unused slots are written as a single space, which DBLoad reads back as no
                // attribute.
                for (int i = 7; i <(7+8); i++)
                    values[i] = " ";
                // Attribute i fills positions 7+2i and 8+2i, e.g. the second attribute fills
                // values[9] and [10]; the array has room for only four attributes.
                for (int i = 0; i < GranteeAtrribute.Count; i++)
                {
                    values[7+2*i] = GranteeAtrribute[i].Name;
                    values[7+2*i+1] = GranteeAtrribute[i].Value;
                }

                String sql = sqlb.insertStrings(ACLListName, values);
                db.Execute(sql);
        }
	    //-------------------------------------------------------------------------------	
		public static System.Collections.ArrayList DBLoadArr(SQLiteClient db, int parentRowId)
		{
            // SELECT * includes no rowid, so each returned row starts with parentRowId; the raw
            // rows go back to the caller to be passed to DBLoad one at a time.
            String sql = "SELECT  * FROM " + ACLListName + " WHERE parentRowId = '" + parentRowId.ToString() + "';";
 			SQLiteResultSet rs = db.Execute(sql);

            return rs.Rows;
        }

		public void DBLoad(System.Collections.ArrayList arr)
		{
             //"parentRowId" ,"nameForListBox","uri" ,"owner" ,"permission" ,"uriXsiType" ,"granteeType",
            //        "Name0","Value0","Name1","Value1","Name2","Value2","Name3","Value3"
            int offset = 0;
            /* parentRowId*/ offset++;
            // Column 0, parentRowId, has been skipped; the owner's DisplayName is not stored, so a
            // loaded grant gets back only its owner Id.
            nameForListBox = (String)arr[offset++];
            uri = (String)arr[offset++];
            owner.Id = (String)arr[offset++];


            permission = (String)arr[offset++];
            uriXsiType = (String)arr[offset++];

            string stype = (String)arr[offset++];
            granteeType = IntToTypeGrantee(stype);

            for (int i = 0; i < 4; i++)
            {
                string key = (String)arr[offset++];
                string val = (String)arr[offset++];
                // A slot holding a single space was empty when stored and is dropped, so the grant
                // regains only the attributes it was saved with.
                if (key != " ")
                    granteeAtrribute.Add(new NameValue(key, val));
            }
            email = (String)arr[offset++];
       }
    }
}
