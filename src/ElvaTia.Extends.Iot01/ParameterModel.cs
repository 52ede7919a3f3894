/*
 * Holds one record model per profile parameter record, in profile order, and converts them to and
 * from a list of string arrays, one array per record.
 */
namespace ElvaTia.Extends.Iot01
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ElvaTia.Extends.Iot01.Device.Profile;
    using ElvaTia.Extends.Iot01.Models;
    using ElvaTia.Model;

    public class ParameterModel
    {
        public ParameterModel(List<ParameterRecordProfile> paramrecords)
        {

            this.ParameterRecordModels = new List<ParameterRecordModel>();
            foreach (var item in paramrecords)
            {
                this.ParameterRecordModels.Add(new ParameterRecordModel(item));
            }
        }

        public List<ParameterRecordModel> ParameterRecordModels { get; }

        #region parameters
        /// <summary>
        /// Output order matches the records, which SetParametersList relies on.
        /// </summary>
        public List<string[]> GetParametersList()
        {
            List<string[]> list = new List<string[]>();
            foreach (ParameterRecordModel parameterRecordModel in this.ParameterRecordModels)
            {
                list.Add(parameterRecordModel.GetParameters());
            }
            return list;
        }

        public void SetParametersList(List<string[]> values)
        {
            // Values are applied by index: a shorter list leaves the remaining records unchanged,
            // and a longer one throws ArgumentOutOfRangeException.
            for (int i = 0; i < values.Count(); i++)
            {
                this.ParameterRecordModels[i].SetParameters(values[i]);
            }
        }

        #endregion
    }
}
