/*
 * Pairs a numeric count with the text to show for it, as a serializable chart item.
 */
using System;
using System.Runtime.Serialization;

namespace Fenvolia.cSupport.Api.Entities
{        
    [DataContract(Namespace="http://fenvolia.com/")]
    public class ChartItem
    {
        private int _count;

        [DataMember]
        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }
        /// <summary>
        /// Objects built with new start with this empty rather than null; a deserialized item that
        /// lacks this member gets null.
        /// </summary>
        private string _countDisplay = String.Empty;

        [DataMember]
        public string CountDisplay
        {
            get { return _countDisplay; }
            set { _countDisplay = value; }
        }

        public ChartItem()
        { }

        public ChartItem(int count, string countDislpay)
        {
            Count = count;
            CountDisplay = countDislpay;
        }
    }
}
