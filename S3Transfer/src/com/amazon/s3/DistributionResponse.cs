/*
 * Turns XML replies about distributions into the record types. Each Response-based constructor
 * reads the whole response stream, drops its first line, loads the rest and checks only the
 * document's top-level nodes for one expected root. Child elements are matched by exact,
 * case-sensitive name, and unknown ones are ignored. Nested elements go to the XmlNode-based
 * constructors of DistributionConfigResp and DistributionSummaryResp, whose records are copied
 * into the outer one. An XmlException is swallowed and leaves the record empty or partly filled,
 * while date, number and boolean parse errors propagate to the caller.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace com.amazon.s3
{
    public class DistributionResponse
    {
        /// <summary>
        /// The distribution field's initializer runs before this body, so the record exists even
        /// when the reply has no Distribution root; in that case it is returned with every field at
        /// its default.
        /// </summary>
        public DistributionResponse(Response response)
        {
            try
            {
                string s = Utils.slurpInputStream(response.Connection.GetResponseStream());
                // IndexOf returns -1 when there is no newline, so the offset becomes 0 and the
                // whole text is kept; for "line1\nline2" only "line2" remains.
                s = s.Substring( s.IndexOf("\n") + 1 );

                XmlDocument d = new XmlDocument();
                // With no resolver, external DTDs and entities named in the reply are not fetched
                // while loading.
                d.XmlResolver = null;
                d.LoadXml(s);

                // Only direct children of the document are checked, so a Distribution element
                // nested deeper is not found.
                foreach (XmlNode rootNode in d.ChildNodes) { 
                    if (rootNode.Name.Equals("Distribution")) 
                    {
                        foreach (XmlNode n in rootNode.ChildNodes)
	                    {
                            if (n.Name.Equals("Id")) {
                                distribution.Id = n.InnerText;
                            } else if (n.Name.Equals("Status")) {
                                distribution.Status = n.InnerText;
                            } else if (n.Name.Equals("LastModifiedTime")) {
                                distribution.sLastModifiedTime = n.InnerText;
                                // A FormatException from DateTime.Parse is not caught by the
                                // XmlException handler, so it leaves this constructor.
                                distribution.LastModifiedTime = DateTime.Parse(distribution.sLastModifiedTime);
                            } else if (n.Name.Equals("DomainName")) {
                                distribution.DomainName = n.InnerText;
                            } else if (n.Name.Equals("DistributionConfig")) {
                                // The nested config is read by the node constructor, and only its
                                // record is kept.
                                DistributionConfigResp dc = new DistributionConfigResp(n);
                                distribution.DistributionConfig = dc.DistributionConfig;
                            }
	                    }
                    }
                }
            }
            catch (XmlException)
            {
            }
        }

        private Distribution distribution = new Distribution();

        public Distribution Distribution
        {
            get { return distribution; }
            set { distribution = value; }
        }

    }

    public class DistributionConfigResp 
    {
        private DistributionConfig distributionConfig = new DistributionConfig();
        public DistributionConfig DistributionConfig
        {
            get { return distributionConfig; }
            set { distributionConfig = value; }
        }

        /// <summary>
        /// Reads a reply whose root is DistributionConfig; when that root appears, the record built
        /// by the node constructor replaces the initially empty one.
        /// </summary>
        public DistributionConfigResp(Response response)
        {
            try
            {
                string s = Utils.slurpInputStream(response.Connection.GetResponseStream());
                s = s.Substring( s.IndexOf("\n") + 1 );

                XmlDocument d = new XmlDocument();
                d.XmlResolver = null;
                d.LoadXml(s);

                foreach (XmlNode rootNode in d.ChildNodes)
                {
                    if (rootNode.Name.Equals("DistributionConfig"))
                    {
                        DistributionConfigResp dc = new DistributionConfigResp(rootNode);
                        distributionConfig = dc.DistributionConfig;
                    }
                }
            }
            catch (XmlException)
            {
            }
        }

        /// <summary>
        /// Fills the initially empty config from the given element's children; the element's own
        /// name is not checked.
        /// </summary>
        public DistributionConfigResp(XmlNode node)
        {
            try
            {
                foreach (XmlNode n in node.ChildNodes)
                {
                    if ( n.Name.Equals("Origin") ) {
                        distributionConfig.Origin = n.InnerText;
                    } else if ( n.Name.Equals("CallerReference") ) {
                        distributionConfig.CallerReference = n.InnerText;
                    } else if ( n.Name.Equals("CNAME") ) {
                        distributionConfig.Cname = n.InnerText;
                    } else if ( n.Name.Equals("Comment") ) {
                        distributionConfig.Comment = n.InnerText;
                    } else if ( n.Name.Equals("Enabled") ) {
                        distributionConfig.sEnabled = n.InnerText;
                        // Boolean.Parse accepts "true" or "false" regardless of case and
                        // surrounding whitespace; any other text throws a FormatException that
                        // escapes this constructor.
                        distributionConfig.Enabled = Boolean.Parse(distributionConfig.sEnabled);
                    }
                }
            }
            catch (XmlException)
            {
            }
        }
    }

    public class DistributionListResponse
    {
        /// <summary>
        /// Each response object gets its own DistributionList, so summaries never carry over
        /// between replies.
        /// </summary>
        private DistributionList distributionList = new DistributionList();

        public DistributionListResponse(Response response)
        {
            // The summary list must exist before any DistributionSummary element is appended
            // below.
            if ( distributionList.ListDistributionSummary == null ) {
                distributionList.ListDistributionSummary = new List<DistributionSummary>();
            } else {
                distributionList.ListDistributionSummary.Clear();
            }
            try
            {
                string s = Utils.slurpInputStream(response.Connection.GetResponseStream());
                s = s.Substring(s.IndexOf("\n") + 1);

                XmlDocument d = new XmlDocument();
                d.XmlResolver = null;
                d.LoadXml(s);

                foreach (XmlNode rootNode in d.ChildNodes)
                {
                    if (rootNode.Name.Equals("DistributionList"))
                    {
                        foreach (XmlNode n in rootNode.ChildNodes)
                        {
                            if (n.Name.Equals("Marker"))
                            {
                                distributionList.Marker = n.InnerText;
                            }
                            else if (n.Name.Equals("NextMarker"))
                            {
                                distributionList.NextMarker = n.InnerText;
                            }
                            else if (n.Name.Equals("MaxItems"))
                            {
                                // Int32.Parse throws on empty or non-numeric text, and the
                                // XmlException handler does not catch it.
                                distributionList.sMaxItems = n.InnerText;
                                distributionList.MaxItems = Int32.Parse(n.InnerText);
                            }
                            else if (n.Name.Equals("IsTruncated"))
                            {
                                distributionList.sIsTruncated = n.InnerText;
                                distributionList.IsTruncated = Boolean.Parse(n.InnerText);
                            }
                            else if (n.Name.Equals("DistributionSummary"))
                            {
                                DistributionSummaryResp ds = new DistributionSummaryResp(n);
                                // Summaries are appended in the order their elements appear in the
                                // reply.
                                distributionList.ListDistributionSummary.Add(ds.DistributionSummary);
                            }
                        }
                    }
                }
            }
            catch (XmlException)
            {
            }
        }

        public DistributionList DistributionList
        {
            get { return distributionList; }
            set { distributionList = value; }
        }
        
    }

    public class DistributionSummaryResp
    {
        private DistributionSummary distributionSummary = new DistributionSummary();
        
        /// <summary>
        /// Reads one summary element's children into a fresh record; a repeated child element
        /// overwrites the earlier value, so the last one wins.
        /// </summary>
        public DistributionSummaryResp(XmlNode node)
        {
            try
            {
                foreach (XmlNode n in node.ChildNodes)
	            {
                    if (n.Name.Equals("Id")) {
                        distributionSummary.Id = n.InnerText;
                    } else if(n.Name.Equals("Status")) {
                        distributionSummary.Status = n.InnerText;
                    } else if (n.Name.Equals("LastModifiedTime")) {
                        distributionSummary.sLastModifiedTime = n.InnerText;
                        // As in the distribution reader, a FormatException from DateTime.Parse is
                        // not caught here and leaves the constructor.
                        distributionSummary.LastModifiedTime = DateTime.Parse(distributionSummary.sLastModifiedTime);
                    } else if(n.Name.Equals("DomainName")) {
                        distributionSummary.DomainName = n.InnerText;
                    } else if(n.Name.Equals("Origin")) {
                        distributionSummary.Origin = n.InnerText;
                    } else if(n.Name.Equals("CNAME")) {
                        distributionSummary.Cname = n.InnerText;
                    } else if (n.Name.Equals("Comment")) {
                        distributionSummary.Comment = n.InnerText;
                    } else if (n.Name.Equals("Enabled")) {
                        distributionSummary.sEnabled = n.InnerText;
                        distributionSummary.Enabled = Boolean.Parse(distributionSummary.sEnabled);
                    }
	            }
            }
            catch (XmlException)
            {
            }
        }

        public DistributionSummary DistributionSummary
        {
            get { return distributionSummary; }
            set { distributionSummary = value; }
        }
    }
}
