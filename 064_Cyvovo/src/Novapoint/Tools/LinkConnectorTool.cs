/*
 * Reads, adds and removes string links stored in a list attribute, identified by PID_LINK_LIST, on
 * the features in LinkConnectorToolOptions.Features. Reading returns only the list's string items,
 * and an empty list when a feature has no such attribute. AddLinks creates the attribute when
 * needed, skips read-only features and links that are already present. RemoveLinks deletes
 * matching items and drops the whole attribute once its list is empty. HasEqualLinks lets the
 * ribbon control decide whether the first feature's links can stand for the whole selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyvovo.Core.Application;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Properties;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Novapoint.Tools
{
    public class LinkConnectorTool : ToolBase
    {
        private readonly string m_ToolId;
        private const int PID_LINK_LIST = 2001762;
        public LinkConnectorTool( string toolId ) : base(true, new LinkConnectorToolOptions())
        {
            m_ToolId = toolId;
        }

        public LinkConnectorToolOptions Options => (LinkConnectorToolOptions) base.Options;

        /// <summary>
        /// No features gives false and one feature gives true. Otherwise the first feature's links
        /// are the reference, and a later feature differs only if it has a link the reference
        /// lacks: with a reference of [a, b], a feature with [a] counts as equal, while one with
        /// [a, c] ends the loop with false.
        /// </summary>
        public bool HasEqualLinks()
        {
            var allLinks = new List<string>();
            var isTheSame = true;

            if( Options.Features.Count  == 0) { return false; }
            if( Options.Features.Count == 1) { return true; }
            if (Options.Features.Count > 0)
            {
                for( int i = 0; i < Options.Features.Count; i++ )
                {
                    var featureLinks = GetLinksFromFeature( Options.Features.GetItem( i ) );
                    if( i == 0) { allLinks = featureLinks; }
                    else
                    {
                        isTheSame = !HasDifferentLinks( allLinks, featureLinks );
                    }
                    if( !isTheSame ) { break;  }
                }
                return isTheSame;
            }

            return true;
        }

        private static bool HasDifferentLinks( ICollection<string> allLinks, IEnumerable<string> links)
        {
            return links.Any( link => !allLinks.Contains( link ) );
        }

        public List<string> GetLinksFromFeature( QuadriFeatureItem featureItem )
        {
            // A feature without the link attribute yields an empty list rather than null.
            if( !featureItem.Attributes.TryGetAttribute( PID_LINK_LIST, out var attribute ) ) {
                return new List<string>(); 
            }

            return GetLinksFromAttribute( (QuadriListAttribute)attribute );
        }

        private static List<string> GetLinksFromAttribute( QuadriListAttribute listAttribute )
        {
            var featureLinks = new List<string>();
            if( listAttribute.List.Count == 0 ) { return featureLinks; }

            // Non-string items in the list are skipped, so the result can be shorter than the
            // list's count.
            for( int attributeIndex = 0; attributeIndex < listAttribute.List.Count; attributeIndex++ )
            {
                var item = listAttribute.List.GetAttributeAt( attributeIndex );
                if( item is QuadriStringAttribute stringAttribute )
                {
                    featureLinks.Add( stringAttribute.GetValue().ToString() );
                }
            }
            return featureLinks;
        }

        public void AddLinks( List<string> links )
        {
            for( int featureIndex = 0; featureIndex < Options.Features.Count; featureIndex++ )
            {
                AddLinksToFeature( links, Options.Features.GetItem( featureIndex ) );
            }
        }

        private static void AddLinksToFeature( IEnumerable<string> links, QuadriFeatureItem featureItem )
        {
            // Read-only features are logged as a warning and left unchanged; the other features
            // are still processed.
            if ( featureItem.ReadOnly )
            {
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Warn(string.Format(ConfigurationResources.LinkConnectorTool_addLinksToFeature_Feature__0__is_Read_Only, featureItem.Name));
                return;
            }

            if( !featureItem.Attributes.TryGetAttribute( PID_LINK_LIST, out var attribute ) )
            {
                attribute = featureItem.Attributes.CreateNewAttribute( PID_LINK_LIST );
            }

            // If an attribute with this id exists but is not a list, no links are written to that
            // feature.
            if( !( attribute is QuadriListAttribute listAttribute ) ) { return; }

            foreach( var link in links )
            {
                // Skipping links that are already present keeps a feature's list free of new
                // duplicates when the same links are added again.
                if( LinkExist(link, listAttribute) ) {continue;}
                CreateLinkAttribute( link, listAttribute );
            }
        }

        private static bool LinkExist( string link, QuadriListAttribute listAttribute )
        {
            bool linkExist = false;

            for( int attributeIndex = 0; attributeIndex < listAttribute.List.Count; attributeIndex++ )
            {
                var item = listAttribute.List.GetAttributeAt( attributeIndex );
                if( !( item is QuadriStringAttribute stringAttribute ) ) { continue; }
                if( stringAttribute.GetValue().ToString() != link) { continue; }
                linkExist = true;
                break;
            }

            return linkExist;
        }

        private static void CreateLinkAttribute( string link,  QuadriListAttribute listAttribute )
        {
            var stringAttribute = (QuadriStringAttribute)listAttribute.List.CreateNewAttribute();
            stringAttribute.SetValue( link );
        }

        public void RemoveLinks( List<string> links )
        {
            for( int featureIndex = 0; featureIndex < Options.Features.Count; featureIndex++ )
            {
                RemoveLinksFromFeature( links, Options.Features.GetItem( featureIndex ) );
            }
        }

        private static void RemoveLinksFromFeature( IEnumerable<string> links, QuadriFeatureItem featureItem )
        {
            if( !featureItem.Attributes.TryGetAttribute( PID_LINK_LIST, out var attribute ) ) { return; }
            if( !( attribute is QuadriListAttribute listAttribute ) ) { return; }
            foreach( var link in links )
            {
                RemoveLink( link, listAttribute );
            }

            // Deleting the emptied list attribute leaves the feature as if it never had links, so
            // GetLinksFromFeature then returns an empty list.
            if( listAttribute.List.Count == 0 )
            {
                featureItem.Attributes.DeleteAttribute( PID_LINK_LIST );
            }
        }

        private static void RemoveLink( string link, QuadriListAttribute listAttribute )
        {
            for( int i = 0; i < listAttribute.List.Count; i++ )
            {
                var item = listAttribute.List.GetAttributeAt( i );
                if( !(item is QuadriStringAttribute stringAttribute) ) { continue;}
                if( stringAttribute.GetValue().ToString() != link ) { continue; }
                // Only the first matching string item is deleted; the break also stops the loop
                // right after the delete shifts the later items down.
                listAttribute.List.DeleteAttributeAt( i );
                break;
            }
        }

        /// <summary>
        /// A non-empty id passed to the constructor replaces the base tool id.
        /// </summary>
        public override string ToolID => string.IsNullOrEmpty(m_ToolId) ? base.ToolID : m_ToolId;
    }
}
