/*
 * Reads the change custom number configuration for the API. GetChangeCustomNumberConfig builds a
 * load span from property names and returns the loaded settings converted to the API type; no
 * collection, count or save is offered for this type. BuildChangeCustomNumberConfigLoadSpan maps
 * "ALL" or individual names onto its five flags through LoadChangeCustomNumberConfigProperty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using APIEntity = Fenvolia.cSupport.Api.Entities;
using Entity = Fenvolia.cSupport.Entities;
using Service = Fenvolia.cSupport.Services;
namespace Fenvolia.cSupport.Api.Services
{
    /// <summary>
    /// Provides methods for interacting with a cSupport Api.
    /// </summary>
    public partial class ApiService
    {
        #region ChangeCustomNumberConfig

        /// <summary>
        /// The identifier selects the configuration record, and only the requested setting flags
        /// are set on the span.
        /// </summary>
        public APIEntity.ChangeCustomNumberConfig GetChangeCustomNumberConfig(int identifier, List<string> propertiesToLoad)
        {
            ChangeCustomNumberConfigLoadSpan span = new ChangeCustomNumberConfigLoadSpan();
            BuildChangeCustomNumberConfigLoadSpan(span, propertiesToLoad);
            return (APIEntity.ChangeCustomNumberConfig)Service.ChangeCustomNumberConfigService.Get(identifier, span);
        }

        /// <summary>
        /// Builds a loadspan from a list of properties
        /// </summary>
        public void BuildChangeCustomNumberConfigLoadSpan(ChangeCustomNumberConfigLoadSpan loadspan, List<string> propertiesToLoad)
        {
            // "ALL" flags Enable, AutoGenerate, RequireOnSave, ReadOnlyOnceSaved and CustomLabel;
            // other names given alongside it are ignored.
            if (propertiesToLoad.Contains("ALL"))
            {
                LoadChangeCustomNumberConfigProperty(loadspan, "Enable");
                LoadChangeCustomNumberConfigProperty(loadspan, "AutoGenerate");
                LoadChangeCustomNumberConfigProperty(loadspan, "RequireOnSave");
                LoadChangeCustomNumberConfigProperty(loadspan, "ReadOnlyOnceSaved");
                LoadChangeCustomNumberConfigProperty(loadspan, "CustomLabel");
            }
            else
            {
                // This span has no nested parts, so no prefix handling follows the loop and dotted
                // names have no effect.
                foreach (string propertyToLoad in propertiesToLoad)
                    LoadChangeCustomNumberConfigProperty(loadspan, propertyToLoad);
            }
        }

        /// <summary>
        /// Load span helper.
        /// </summary>
        private void LoadChangeCustomNumberConfigProperty(ChangeCustomNumberConfigLoadSpan loadspan, string propertyToLoad)
        {
            // Matching is exact and case-sensitive, and unknown names leave the span unchanged.
            switch (propertyToLoad)
            {
                case "Enable":
                    loadspan.Enable.Load = true;
                    break;
                case "AutoGenerate":
                    loadspan.AutoGenerate.Load = true;
                    break;
                case "RequireOnSave":
                    loadspan.RequireOnSave.Load = true;
                    break;
                case "ReadOnlyOnceSaved":
                    loadspan.ReadOnlyOnceSaved.Load = true;
                    break;
                case "CustomLabel":
                    loadspan.CustomLabel.Load = true;
                    break;
            }
        }

        #endregion
    }
}
