/*
 * Serves randomly generated profile data through IProfileService: ten devices, four collection
 * protocols and three release protocols, each filled with parameter records, parameter refs and
 * commands. Private helpers nest into each other: GetCommands and GetParameterRecords both call
 * GetParameterRefs, which calls GetRandomValue for every value. All randomness comes from the one
 * _random field, so the values depend on the order of calls. Every public call builds new lists,
 * and the deviceConfig arguments are never read, so repeated calls return different data. The
 * async methods wrap the synchronous results.
 */
using ElvaTia.Extends.Iot01.Device.Profile;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml.Serialization;
using ElvaTia.Extends.Iot01.Device;

namespace ElvaTia.Extends.Iot01.MockConfigService
{
    class MockService : IProfileService
    {
        #region IProfileService 成员

        public string Language { get; set; }

        /// <summary>
        /// Each of the four protocols gets six parameter records (three passes of two records) and
        /// five commands; deviceConfig plays no part in the result.
        /// </summary>
        public IEnumerable<CollectionProtocolProfile> GetCollectionProtocolList(DeviceProfile deviceConfig)
        {
            string[] name = new string[] { "Modbus采集协议", "TCP采集协议", "S7采集协议", "其它采集协议" };
            List<CollectionProtocolProfile> list = new List<CollectionProtocolProfile>();
            foreach (var item in name)
            {
                list.Add(new CollectionProtocolProfile()
                {
                    Name = item,
                    Description = item + "的描述",
                    RecordDataItems = GetParameterRecords(item, 3),
                    Commands = GetCommands("采集命令"),
                    VendorName = "NORVERIO"
                });
            }
            return list;
        }

        /// <summary>
        /// Builds count commands named "name:index", each with five refs from GetParameterRefs and
        /// a CommandType drawn from 0 to 9.
        /// </summary>
        private List<CommandProfile> GetCommands(string name, int count = 5)
        {
            List<CommandProfile> commands = new List<CommandProfile>();
            for (int i = 0; i < count; i++)
            {
                commands.Add(new CommandProfile()
                {
                    CommandName = string.Format("{0}:{1}", name, i),
                    RelateAmount = 1,
                    Refs = GetParameterRefs(),
                    CommandType = _random.Next(0, 10)
                });
            }
            return commands;
        }

        /// <summary>
        /// Adds two records per pass, with 4 and 7 refs, so count 3 yields six records and 3 × (4 +
        /// 7) = 33 refs in all.
        /// </summary>
        private List<ParameterRecordProfile> GetParameterRecords(string name, int count = 3)
        {
            List<ParameterRecordProfile> records = new List<ParameterRecordProfile>();
            for (int i = 0; i < count; i++)
            {
                records.Add(new ParameterRecordProfile()
                {
                    Name = string.Format("{0} 参数1-{1}", name, i),
                    Refs = GetParameterRefs(4)
                });

                records.Add(new ParameterRecordProfile()
                {
                    Name = string.Format("{0} 参数2-{1}", name, i),
                    Refs = GetParameterRefs(7)
                });
            }
            return records;
        }

        private List<ParameterRefProfile> GetParameterRefs(int count = 5)
        {
            List<ParameterRefProfile> refs = new List<ParameterRefProfile>();
            for (int i = 0; i < count; i++)
            {
                // The cast relies on ParameterRefType having members at the values 0 to 10;
                // Next(0, 11) excludes 11, so the two string types are never drawn.
                ParameterRefType refType = (ParameterRefType)_random.Next(0, 11);
                // Next(0, 100) > 60 holds for 61 to 99, 39 of 100 values, so about 39% of refs
                // become drop-down lists.
                if (_random.Next(0, 100) > 60)
                {
                    List<Assign> assigns = new List<Assign>();
                    // AssignList holds the same list object as assigns, so entries added after
                    // this point still appear on the profile.
                    var paramRef = new ParameterRefProfile()
                    {
                        DataType = refType,
                        Name = string.Format("Param{0}-{1}", i, refType),
                        DefaultValue = GetRandomValue(refType),
                        IsDropDownList = true,
                        AssignList = assigns
                    };
                    refs.Add(paramRef);
                    // The first choice always repeats the ref's own DefaultValue, so the default
                    // is one of the listed options.
                    assigns.Add(new Assign() { AssinName = "参数-默认：" + paramRef.DefaultValue, Value = paramRef.DefaultValue });
                    // The upper bound is drawn again on every pass, so the loop ends at the first
                    // pass whose new draw is not above j; the number of extra choices is not a
                    // single draw from 3 to 9.
                    for (int j = 0; j < _random.Next(3, 10); j++)
                    {
                        var v = GetRandomValue(refType);
                        assigns.Add(new Assign() { AssinName = string.Format("参数-{0}：{1}", j, v), Value = v });
                    }
                }
                else
                {
                    // This branch leaves IsDropDownList and AssignList unset.
                    refs.Add(new ParameterRefProfile()
                    {
                        DataType = refType,
                        Name = string.Format("Param{0}-{1}", i, refType),
                        DefaultValue = GetRandomValue(refType),
                    });
                }
            }
            return refs;
        }

        /// <summary>
        /// BitArea and Unsigned8 draw 0 to 99, Integer16, Unsigned16 and Integer32 draw -10000 to
        /// 9999, and Integer8, Integer64, Unsigned64 and Unsigned32 draw 0 to 199. These are test
        /// strings, not checked against the type's format.
        /// </summary>
        private string GetRandomValue(ParameterRefType parameterRefType)
        {
            switch (parameterRefType)
            {
                case ParameterRefType.BitArea:
                case ParameterRefType.Unsigned8:
                    return _random.Next(0, 100).ToString();
                case ParameterRefType.Integer16:
                case ParameterRefType.Unsigned16:
                case ParameterRefType.Integer32:
                    return _random.Next(-10000, 10000).ToString();
                case ParameterRefType.Integer8:
                    return _random.Next(0, 200).ToString();
                case ParameterRefType.Integer64:
                case ParameterRefType.Unsigned64:
                case ParameterRefType.Unsigned32:
                    return _random.Next(0, 200).ToString();
                // NextDouble gives a value in [0, 1), so floats fall in [0, 100) and are formatted
                // with the current culture's decimal separator.
                case ParameterRefType.Float32:
                case ParameterRefType.Float64:
                    return (_random.NextDouble() * 100).ToString();
                case ParameterRefType.VisibleString:
                    return "This is a string";
                case ParameterRefType.VisibleStringUnicode:
                    return "This is a string Unicode";
                // Any enum value without a case falls back to "0".
                default:
                    return "0";
            }
        }        

        public ProfileInfo GetProfileInfo()
        {
            return new ProfileInfo() { SoftwareName = "IOT01 Mock" };
        }

        /// <summary>
        /// Task.FromResult returns a task that has already completed, so the list is built on the
        /// caller's thread before this returns.
        /// </summary>
        public Task<IEnumerable<DeviceProfile>> GetDeviceListAsync()
        {
            return Task.FromResult(GetDeviceList());
        }

        public Task<IEnumerable<CollectionProtocolProfile>> GetCollectionProtocolListAsync(DeviceProfile deviceConfig)
        {
            return Task.FromResult(GetCollectionProtocolList(deviceConfig));
        }

        public Task<IEnumerable<ReleaseProtocolProfile>> GetReleaseProtocolListAsync(DeviceProfile deviceConfig)
        {
            return Task.FromResult(GetReleaseProtocolList(deviceConfig));
        }

        public IEnumerable<DeviceProfile> GetDeviceList()
        {
            List<DeviceProfile> devices = new List<DeviceProfile>();
            for (int i = 0; i < 10; i++)
            {
                devices.Add(new DeviceProfile()
                {
                    Category = "IOT01 Mock",
                    Description = "这是IOT01-" + i,
                    DeviceId = (uint)(i + 1000),
                    DeviceName = "IOT01 - " + i,
                    HardwareRelease = "1.0.0." + i,
                    IsBigEndian = false,
                    OrderNumber = "OrderNumber",
                    SoftwareRelease = "1.1.1." + i,
                    VendorName = "Si Chuan Norverio Automation",
                    RecordDataItems = GetParameterRecords("IOT01", 3)
                });
            }
            return devices;
        }

        public IEnumerable<ReleaseProtocolProfile> GetReleaseProtocolList(DeviceProfile deviceConfig)
        {
            // deviceConfig is not read, so every device gets the same three protocols.
            string[] name = new string[] { "Modbus发布协议", "MQTT发布协议", "其它发布协议" };
            List<ReleaseProtocolProfile> list = new List<ReleaseProtocolProfile>();
            int pid = 0;
            foreach (var item in name)
            {
                list.Add(new ReleaseProtocolProfile()
                {
                    Name = item,
                    RecordDataItems = GetParameterRecords(item, 3),
                    Commands = GetCommands("发布命令"),
                    ProtocolID = pid++
                });
            }
            return list;
        }

        /// <summary>
        /// Seeded with the current millisecond, 0 to 999, so two instances created in the same
        /// millisecond produce the same sequence. System.Random is not thread-safe, so concurrent
        /// calls on one instance can corrupt its state.
        /// </summary>
        Random _random = new Random(DateTime.Now.Millisecond);
        #endregion

        

    }
}
