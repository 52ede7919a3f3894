/*
 * Wraps a parameter record profile with one value model per reference, kept in Refs order, so
 * values can move in and out as a string array indexed by position.
 */
using ElvaTia.Extends.Iot01.Device.Profile;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace ElvaTia.Extends.Iot01.Models
{
    public class ParameterRecordModel
    {
        public ParameterRecordProfile ParameterRecord { get; }

        public ObservableCollection<ParameterRefModel> ParameterRefModels { get; }

        public ParameterRecordModel(ParameterRecordProfile parameterRecord)
        {
            this.ParameterRecord = parameterRecord;

            this.ParameterRefModels = new ObservableCollection<ParameterRefModel>();

            foreach (ParameterRefProfile cRef in parameterRecord.Refs)
            {
                this.ParameterRefModels.Add(new ParameterRefModel(cRef));
            }
        }

        public string[] GetParameters()
        {
            // Sized by Refs.Count, which matches the model count because the constructor adds one
            // model per ref.
            string[] p = new string[this.ParameterRecord.Refs.Count];

            for (int i = 0; i < p.Length; i++)
            {
                p[i] = ParameterRefModels[i].Value;
            }

            return p;
        }

        public void SetParameters(string[] values)
        {
            // A shorter array leaves later values untouched; a longer one makes the indexer throw.
            for (int i = 0; i < values.Count(); i++)
            {
                ParameterRefModels[i].Value = values[i];
            }
        }
    }
}
