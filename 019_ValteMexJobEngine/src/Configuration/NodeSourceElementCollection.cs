/*
 * Holds node source configuration elements keyed by TargetNamespace, and adds an element only
 * after rejecting null.
 */
using System;
using System.Configuration;

namespace ValteMex.JobEngine.Configuration
{
    class NodeSourceElementCollection : ConfigurationElementCollection
    {
        #region Overrides

        protected override ConfigurationElement CreateNewElement()
        {
            return new NodeSourceElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            // Elements are told apart only by TargetNamespace. The cast assumes each element is a
            // NodeSourceElement, which CreateNewElement ensures for elements the collection
            // creates itself.
            return ((NodeSourceElement)element).TargetNamespace;
        }
        #endregion

        public void Add(NodeSourceElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            base.BaseAdd(element);
        }      
        
    }

}
