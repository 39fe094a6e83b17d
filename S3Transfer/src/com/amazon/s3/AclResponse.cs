/*
 * Parses an access-control policy response into an AccessControlList and keeps the raw XML text.
 * getTheResponse runs getAResponse and then GetAclResponse, which reads the inherited response
 * stream, records the policy attributes and owner, and turns each Grant into an ACL keyed by its
 * sequence number.
 */
using System;
using System.Net;
using System.Xml;

namespace com.amazon.s3 {
    public class AclResponse : Response {
        private AccessControlList accessControlList = null;
        /// <summary>
        /// The response body exactly as read, before any parsing.
        /// </summary>
        private String rawBucketXML = null;
    
        public AccessControlList AccessControlList
        {
            get
            {
                return this.accessControlList;
            }

            set
            {
                accessControlList = value;
            }

        }
        public String RawBucketXML
        {
            get
            {
                return this.rawBucketXML;
            }
            set
            {
                rawBucketXML = value;
            }
        }

        public AclResponse getTheResponse(WebRequest request) {

            this.getAResponse(request);
            this.GetAclResponse();
            return this;
        }

        public AclResponse() {}

	    /// <summary>
	    /// Each call starts from a new AccessControlList, so nothing from an earlier parse carries
	    /// over.
	    /// </summary>
	    public Response GetAclResponse() {

            this.accessControlList = new AccessControlList();
            this.rawBucketXML = Utils.slurpInputStream(response.GetResponseStream());

            // Reset so the first Grant's constructor raises the shared counter to 0; keys then run
            // "0", "1", "2" and match each grant's NameForListBox.
            ACL.cnt = -1;

            System.Xml.XmlDocument aDocument = new System.Xml.XmlDocument();
            aDocument.XmlResolver = null;
            aDocument.LoadXml(this.rawBucketXML);
            // Only a top-level AccessControlPolicy element is read; any other document element
            // leaves the list at its defaults.
            foreach (System.Xml.XmlNode node in aDocument.ChildNodes)
            {
                if (node.Name.Equals("AccessControlPolicy"))
                {
                    this.accessControlList.AccessControlPolicyAttribute = node.Attributes;
                    foreach (System.Xml.XmlNode n in node.ChildNodes)
                    {
                        if (n.Name.Equals("Owner"))
                        {
                            this.accessControlList.Owner = new Owner(n);
                        }
                        else
                            if (n.Name.Equals("AccessControlList"))
                            {
                                foreach (System.Xml.XmlNode grant in n.ChildNodes)
                                {
                                    if (grant.Name.Equals("Grant"))
                                    {
                                        ACL aCL = new ACL(grant);

                                        // Read after the constructor has incremented it, so cnt is
                                        // this grant's own number; a repeated key would make Add
                                        // throw.
                                        this.accessControlList.ACLs.Add(ACL.cnt.ToString(), aCL);
                                        continue;
                                    }
                                }
                            }
                    }
                }
            }
            return this;
        }

    }

}
