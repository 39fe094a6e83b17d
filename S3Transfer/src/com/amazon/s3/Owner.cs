/*
 * Holds a bucket owner's id and display name, set directly or read from an XML node's ID and
 * DisplayName children.
 */
using System;
using System.Xml;
namespace com.amazon.s3{
	public class Owner{
		private string id;
		private string displayName;
		public string Id {
			get{return id;}
			set{id = value;}
		} 
		public string DisplayName {
			get{return displayName;}
			set{displayName = value;}
		}
		public Owner(){
			id = "";
			displayName = "";
		}
		public Owner(string id, string displayName){
			this.id = id;
			this.displayName = displayName;
		}
		/// <summary>
		/// A child that is absent leaves its field null, not empty.
		/// </summary>
		public Owner(XmlNode node){
			foreach(XmlNode child in node.ChildNodes){
				if(child.Name.Equals("ID")){
					id = child.InnerText;
				}else if(child.Name.Equals("DisplayName")){
					displayName = child.InnerText;
				}
			}
		}
	}
}
