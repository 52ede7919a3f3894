/*
 * Models one submodule's parameter records and turns them into bytes or text in two ways. The
 * constructor walks the records by Index and each record's refs by ByteOffset, building two
 * separate RefModel objects per ref: one in a flat list, one in that record's own group.
 * SetRefModelsValue and DataBytes use only the flat list. ParameterRecord and
 * ParameterRecordString use only the grouped lists. So text set through the first pair is not
 * returned by ParameterRecordString.
 */
using ElvaTia.Extends.ProfileService;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElvaTia.Extends.IOT01DeviceServer.DownloadDataMode.GSDModel
{
    public class ParameterModel
    {
        GetwayProfile profile;
        bool IsBigEndian;
        public ParameterModel(GetwayProfile Profile,VirtualSubmoduleItem  virtualSubmoduleItem,bool isBigEndian)
        {
            profile = Profile;
            IsBigEndian = isBigEndian;
            foreach (ParameterRecordDataItem parameterRecordDataItem in virtualSubmoduleItem.RecordDataList.OrderBy(a=>a.Index))
            {
                var refs = parameterRecordDataItem.Ref.OrderBy(a => a.ByteOffset);
                ParameterRecordDataItemRef parameterRecordDataItemRef = new ParameterRecordDataItemRef();
                parameterRecordDataItemRef.Index = parameterRecordDataItem.Index;
                parameterRecordDataItemRef.length = parameterRecordDataItem.Length;
                foreach (var  re in refs)
                {
                    // The fourth argument is the ref's position across all records, while the
                    // grouped copy below gets its position within its own record.
                    refModels.Add(new RefModel(re, IsBigEndian, profile, refModels.Count));
                    parameterRecordDataItemRef.refModels.Add(new RefModel(re, IsBigEndian, profile, parameterRecordDataItemRef.refModels.Count));
                }
                parameterRecordDataItemRefs.Add(parameterRecordDataItemRef);
            }
        }
        public void SetRefModelsValue(string [] values)
        {
            // Extra values beyond the number of refs throw from the list indexer. Fewer values
            // leave the remaining refs unchanged.
            for (int i = 0; i < values.Count(); i++)
            {
                refModels[i].DatasText = values[i];
            }
        }
        public byte[] DataBytes
        {
            get
            {
                // With no refs, the result stays an empty array.
                byte[] datas = new byte[0];
                foreach (var item in refModels.OrderBy(a=>a.RefNum))
                {
                    datas = IDevicePart.Tools.BytesToolsHelper.MyContat(datas, item.Datas);
                }
                return datas;
            }
        }

        public void ParameterRecord(byte [] values)
        {
            int  AccumulatedLength = 0;
            // Offsets accumulate in Index order. With record lengths 4 and 2, the record slices
            // are taken at offset 0 with length 4, then at offset 4 with length 2.
            parameterRecordDataItemRefs = parameterRecordDataItemRefs.OrderBy(a => a.Index).ToList();
            for (int i = 0; i < parameterRecordDataItemRefs.Count; i++)
            {
         
                parameterRecordDataItemRefs[i].SetRefModelsValueDate(IDevicePart.Tools.BytesToolsHelper.MyByteTakeSpecial(values, AccumulatedLength, parameterRecordDataItemRefs[i].length));
                AccumulatedLength += parameterRecordDataItemRefs[i].length;
            }
        }
        public List <string []> ParameterRecordString()
        {
            List<string[]> values = new List<string[]>();
            // Sorting by Index keeps each string array in the same order that ParameterRecord uses
            // to fill the records.
            parameterRecordDataItemRefs = parameterRecordDataItemRefs.OrderBy(a => a.Index).ToList();
            for (int i = 0; i < parameterRecordDataItemRefs.Count(); i++)
            {

                values.Add(parameterRecordDataItemRefs[i].DataStrings);
            }
            return values;
        }


        List<RefModel> refModels = new List<RefModel>();
        List<ParameterRecordDataItemRef> parameterRecordDataItemRefs = new List<ParameterRecordDataItemRef>();

    }
    public class ParameterRecordDataItemRef
    {
        /// <summary>
        /// This is the record's byte length, copied from its Length. ParameterRecord uses it to
        /// advance the offset between records.
        /// </summary>
        public int length=0;
        public int Index;
        public void SetRefModelsValueDate(byte [] values)
        {
            int  AccumulatedLength = 0;
            refModels = refModels.OrderBy(a => a.RefNum).ToList();
            for (int i = 0; i < refModels.Count; i++)
            {

                // Each ref gets a slice of BytedatasLength bytes, taken in RefNum order from where
                // the previous ref ended.
                refModels[i].Datas = IDevicePart.Tools.BytesToolsHelper.MyByteTakeSpecial(values, AccumulatedLength, refModels[i].BytedatasLength);
                AccumulatedLength += refModels[i].BytedatasLength;
            }
        }
        public string [] DataStrings
        {
            get
            {
                // The array is sized before sorting, which is safe because sorting does not change
                // the count.
                string[] datasText = new string[refModels.Count];
                refModels = refModels.OrderBy(a => a.RefNum).ToList();
                for (int i = 0; i < refModels.Count; i++)
                {
                    datasText[i] = refModels[i].DatasText;
                }

                return datasText;
            }
        }
        public List<RefModel> refModels = new List<RefModel>();
    }
}
