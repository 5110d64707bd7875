/*
 * Defines four fixed strategies, each pairing a role filter (given all selected roles and one
 * candidate, keep it or not), an ordering of roles by numeric value, and an expand-selection flag.
 * Only Together sets ExpandSelection. A custom converter handles JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ChoreoMasterMobile.Core.Json;
using MoreLinq;
using Newtonsoft.Json;

namespace ChoreoMasterMobile.Core.Model
{
    /// <summary>
    /// Strategies for writing a dance move.
    /// </summary>
    [JsonConverter(typeof(SelectionModeSerializer))]
    public class SelectionMode
    {
        public static readonly SelectionMode Together = new SelectionMode
        {
            RoleFilter = (rs, r) => true,
            ExpandSelection = true,
            Order = r => r.OrderByDescending(i => (int) i)
        };

        public static readonly SelectionMode Separated = new SelectionMode
        {
            RoleFilter = (rs, r) => true,
            ExpandSelection = false,
            Order = r => r.OrderByDescending(i => (int)i)
        };

        /// <summary>
        /// Keeps only the role with the smallest numeric value: for roles 2, 5, 3 only 2 passes.
        /// First picks one role if several tie.
        /// </summary>
        public static readonly SelectionMode OnlyFirst = new SelectionMode
        {
            RoleFilter = (rs, r) => r == rs.MinBy(i => (int) i).First(),
            ExpandSelection = false,
            Order = r => r.OrderByDescending(i => (int)i)
        };

        /// <summary>
        /// Keeps the largest-valued role (5 of 2, 5, 3) and, unlike the other modes, orders roles
        /// ascending.
        /// </summary>
        public static readonly SelectionMode OnlyLast = new SelectionMode
        {
            RoleFilter = (rs, r) => r == rs.MaxBy(i => (int) i).First(),
            ExpandSelection = false,
            Order = r => r.OrderBy(i => (int) i)
        };

        /// <summary>
        /// Lists the four shared instances in the order Together, Separated, OnlyFirst, OnlyLast.
        /// </summary>
        public static readonly IList<SelectionMode> Modes = new List<SelectionMode>
        { Together, Separated, OnlyFirst, OnlyLast };

        public Func<IEnumerable<RoleId>, RoleId, bool> RoleFilter;

        public Func<IEnumerable<RoleId>, IEnumerable<RoleId>> Order;

        public bool ExpandSelection;

        /// <summary>
        /// The protected constructor limits new modes to this class and its subclasses.
        /// </summary>
        protected SelectionMode() {}
    }
}
