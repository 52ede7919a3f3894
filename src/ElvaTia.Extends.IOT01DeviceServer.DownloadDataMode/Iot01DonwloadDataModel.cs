using IDevicePart.Tools;
using ElvaTia.Extends.IOT01DeviceServer.DownloadDataMode.GSDModel;
using ElvaTia.Extends.Iot01.Device;
using ElvaTia.Extends.ProfileService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ElvaTia.Extends.IOT01DeviceServer.DownloadDataMode
{
    /// <summary>
    /// Does all its work in the constructor; afterwards the public byte arrays hold the encoded
    /// sections and Datas assembles them on demand.
    /// </summary>
    public class Iot01DonwloadDataModel
    {
        private ParameterModel parameterModel;
        /// <summary>
        /// Gateway profile read from ProfileService; used to build every parameter, collection and
        /// release model below.
        /// </summary>
        private GetwayProfile Profile;
        /// <summary>
        /// Profile entry whose ModuleIdentNumber equals the device's DeviceId; every length and
        /// layout below is read from it.
        /// </summary>
        private GetwayProfileDevice DeviceProfile;
        /// <summary>
        /// The constructor replaces this default instance with the device passed in.
        /// </summary>
        private Iot01Device iot01Device = new Iot01Device();
        /// <summary>
        /// PLC信息
        /// </summary>
        public byte[] Datas
        {
            // Each read starts again from an empty array and overwrites the public datas field, so
            // repeated reads give the same bytes while the sections stay unchanged.
            get
            {
                 datas = new byte[] { };
                 string datasHead = "norverio";//数据头
                 datas = BytesToolsHelper.MyContat(datas,System.Text.Encoding.ASCII.GetBytes(datasHead));
                 datas = BytesToolsHelper.MyContat(datas, ParaDatas);
                 datas = BytesToolsHelper.MyContat(datas, EnableModbusTCP);
                 datas = BytesToolsHelper.MyContat(datas, EnableMQTT);
                 datas = BytesToolsHelper.MyContat(datas, CollectDatas);
                 datas = BytesToolsHelper.MyContat(datas, RelaseDatasModbusTCP);
                 datas = BytesToolsHelper.MyContat(datas, RelaseDatasMQTT);
                 // The hash is taken over the header and all sections joined so far, then appended
                 // as the last block.
                 datas = BytesToolsHelper.MyContat(datas, BytesToolsHelper.GetMD5HashFromBytes(datas));
                return datas;
            }
        }
          /// <summary>
          /// One model per collection protocol of the device, filled in the constructor in the
          /// order of iot01Device.CollectionProtocolList.
          /// </summary>
          private  List<CollectprotocolModel> CollectProtocolModels = new List<CollectprotocolModel>();

          /// <summary>
          /// Encoded collection commands; sorted by IndexNum before the slot layout is built and
          /// later searched by release commands.
          /// </summary>
          private List<CollectingCommandInfo> CollectingCommandInfoS = new List<CollectingCommandInfo>();
          /// <summary>
          /// Byte size of one collection slot in CollectDatas, computed in the constructor from the
          /// profile.
          /// </summary>
          public int OneCollectDatasLength;
          /// <summary>
          /// Sections below stay empty until the constructor fills them; the two Enable arrays end
          /// up as one byte each, 1 when the protocol is configured and 0 when it is not.
          /// </summary>
          public byte[] datas = new byte[] {  };
          public byte[] ParaDatas = new byte[] {  };
          public byte[] CollectDatas = new byte[] {  };
          public byte[] RelaseDatasModbusTCP = new byte[] { };
          public byte[] EnableModbusTCP = new byte[] { };
          public byte[] RelaseDatasMQTT = new byte[] { };
          public byte[] EnableMQTT = new byte[] { };
    /// <summary>
    /// 整理数据
    /// </summary>
    /// <param name="iot01"></param>
          public Iot01DonwloadDataModel(Iot01Device iot01)
          {
              iot01Device = iot01;
              //获取信息
              ProfileService.ProfileService ProfileService = new ProfileService.ProfileService();
              Profile = ProfileService.GetwayProfile;

              // Takes the first matching entry; if none matches, DeviceProfile stays null and the
              // length computation below throws.
              foreach (GetwayProfileDevice Model in Profile.DeviceList)
              {
                  if(iot01.DeviceId==Model.ModuleIdentNumber)
                  {
                      DeviceProfile = Model;
                      break;
                  }
              }
              //一次数据采集信息长度
              OneCollectDatasLength=DeviceProfile.CollectionProtocolList[0].VirtualSubmoduleList[0].RecordDataList[0].Length+DeviceProfile.CollectionProtocolList[0].CommandList[0].Length+3;

              //初始化参数信息
              parameterModel = new ParameterModel(Profile,DeviceProfile.InterfaceBasicParameterInfo.VirtualSubmoduleList[0],DeviceProfile.ModuleInfo.IsBigEndian);

              string[] deviceValues = new string[] { };
              // Each entry of iot01.Parameters is a string sequence; they are flattened in order
              // into one value list for SetRefModelsValue.
              for (int i = 0; i < iot01.Parameters.Count; i++)
              {
                  deviceValues = deviceValues.Concat(iot01.Parameters[i]).ToArray();
              }
              parameterModel.SetRefModelsValue(deviceValues);
              ParaDatas = parameterModel.DataBytes;

              //采集协议信息
              foreach (CollectionProtocol Pr in iot01Device.CollectionProtocolList)
              {
                  // Each protocol model is built from the shared profile and the protocol's ID,
                  // then given its own flattened parameter values.
                  CollectprotocolModel collectprotocolModel = new CollectprotocolModel(Profile, Pr.ProtocolID, DeviceProfile);
                  string[] collectValues = new string[] { };
                  for (int i = 0; i < Pr.Parameters.Count; i++)
                  {
                      collectValues = collectValues.Concat(Pr.Parameters[i]).ToArray();
                  }
                  collectprotocolModel.parameterModel.SetRefModelsValue(collectValues);

                  foreach (CollectionCommand CommandR in Pr.Commands)
                  {
                      // CommandType must parse as a UInt16, or a FormatException or
                      // OverflowException ends construction; only the first parameter string of
                      // each command is passed on.
                      collectprotocolModel.AddCollectCommandMode(UInt16.Parse(CommandR.CommandType), (UInt16)CommandR.CommandId, CommandR.Parameters[0]);
                  }

                  CollectProtocolModels.Add(collectprotocolModel);
              }



              //获取所有数据
              foreach (CollectprotocolModel collectprotocolModel in CollectProtocolModels)
              {
                  foreach (CollectCommandMode CollectCommandMod in collectprotocolModel.GetCommandS)
                  {
                      // This index decides the slot the command occupies in CollectDatas; release
                      // commands also use it to find the command.
                      UInt16 IndexNum = CollectCommandMod.GetSetIndexID;
                      // Stays 20 zero bytes when no T_CollectionPointName reference exists.
                      byte[] Name =new byte[20];
                      byte[] StoreType = new byte[] { };
                      byte[] DataS = new byte[] { };

                      //采集名称和采集数据类型
                      foreach (RefModel refModel in CollectCommandMod.refModels)
                      {
                          //名称
                          if (refModel.ItemRef.TextId == "T_CollectionPointName")
                          {
                              Name = refModel.Datas;
                          }
                          //采集数据类型  注意大小端
                          if (refModel.ItemRef.TextId == "T_StoreType")
                          {
                              StoreType = BytesToolsHelper.MyContat(StoreType, refModel.Datas);
                          }
                          // The sort bytes are placed in front of the StoreType bytes, so the
                          // result is sort bytes then type bytes whichever of the two references
                          // comes first.
                          if (refModel.ItemRef.TextId == "T_StoreTypeSort")
                          {
                              //采集数据类型  注意大小端
                              StoreType = BytesToolsHelper.MyContat(refModel.Datas, StoreType);
                          }
                      }
                      //处理Date部分
                      DataS = BytesToolsHelper.MyContat(DataS, CollectCommandMod.GetCommandIDBytes());
                      DataS = BytesToolsHelper.MyContat(DataS, CollectCommandMod.GeIndexIDBytes());
                      DataS = BytesToolsHelper.MyContat(DataS,collectprotocolModel.parameterModel.DataBytes);
                      DataS = BytesToolsHelper.MyContat(DataS,CollectCommandMod.GetDataBytes);
                      // The slot data is the command ID, then the index ID, then the protocol
                      // parameters, then the command data.
                      CollectingCommandInfoS.Add(new CollectingCommandInfo(OneCollectDatasLength) { IndexNum = IndexNum, Name = Name, StoreType = StoreType, DataS = DataS });
                  }
              }

              if(CollectingCommandInfoS!=null)
              {
                  // OrderBy keeps insertion order for equal IndexNum values, so duplicate indexes
                  // are written one after the other.
                  CollectingCommandInfoS = CollectingCommandInfoS.OrderBy(a => a.IndexNum).ToList();
                  foreach(CollectingCommandInfo CommandInfo in CollectingCommandInfoS)
                  {
                      // Slot n starts at (n - 1) * OneCollectDatasLength, so zero bytes fill any
                      // gap. Example: with 28-byte slots, a 28-byte entry for index 1, then index
                      // 3, gets 56 - 28 = 28 zero bytes first; a duplicate index gets no padding.
                      if(CollectDatas.Length<(CommandInfo.IndexNum-1)*OneCollectDatasLength)
                      {  CollectDatas = BytesToolsHelper.MyContat(CollectDatas, new byte[(CommandInfo.IndexNum- 1) * OneCollectDatasLength- CollectDatas.Length]);}
                      CollectDatas = BytesToolsHelper.MyContat(CollectDatas, CommandInfo.DataS);
                  }
              }
              // Fixes the section at exactly 200 slots. Example: 28-byte slots give 5600 bytes,
              // padded with zeros or cut to that size.
              if(CollectDatas.Length<200*OneCollectDatasLength)  //补足
              {CollectDatas = BytesToolsHelper.MyContat(CollectDatas, new byte[200*OneCollectDatasLength-CollectDatas.Length]);}
              else
              {CollectDatas = BytesToolsHelper.MyByteTakeSpecial(CollectDatas,0, 200 * OneCollectDatasLength);}//防止出现200个以上

              // Only the first release protocol with ID 1 is used; any further ones are ignored.
              var ProtocolModbusTCPS=iot01Device.ReleaseProtocolList.Where(Protocol => Protocol.ProtocolID == 1).ToArray();
              if(ProtocolModbusTCPS != null &ProtocolModbusTCPS.Count() >= 1)
              {
                  //获取发布协议1

                  ReleaseProtocol ProtocolModbusTCP = ProtocolModbusTCPS[0];
                   RelaseProtocolModelModbusTCP releaseprotocolModelModbusTCP=new RelaseProtocolModelModbusTCP(Profile,1, DeviceProfile);

                   string[] modbusTCPValues = new string[] { };
                   for (int i = 0; i < ProtocolModbusTCP.Parameters.Count; i++)
                   {
                       modbusTCPValues = modbusTCPValues.Concat(ProtocolModbusTCP.Parameters[i]).ToArray();
                   }
                  releaseprotocolModelModbusTCP.parameterModel.SetRefModelsValue(modbusTCPValues);

                  if(ProtocolModbusTCP.Commands!=null)
                  {
                      foreach (ReleaseCommand Command in ProtocolModbusTCP.Commands)
                      {
                          UInt16 CollectCommandIndex = 0;
                          byte[] CollectCommandDataType = new byte[2];
                          if (Command.CollectionCommandIds!=null&&Command.CollectionCommandIds.Count()>0)
                          {
                              // Only the first linked collection ID is used; First throws
                              // InvalidOperationException when no collection command has that
                              // index.
                              var CollectingComandInfoPared=CollectingCommandInfoS.Where(CommandInfo => CommandInfo.IndexNum==Command.CollectionCommandIds[0]).First();

                                CollectCommandIndex = CollectingComandInfoPared.IndexNum;
                              CollectCommandDataType = CollectingComandInfoPared.StoreType;
                          }

                          string[] commandValues = new string[] { };
                          for (int i = 0; i < Command.Parameters.Count; i++)
                          {
                              commandValues = commandValues.Concat(Command.Parameters[i]).ToArray();
                          }
                          // Commands without linked collection IDs are added with index 0 and a
                          // two-byte zero data type.
                          releaseprotocolModelModbusTCP.AddRelaseCommandMode(Byte.Parse(Command.CommandType), CollectCommandIndex, commandValues, CollectCommandDataType);
                      }
                  }
                  RelaseDatasModbusTCP = releaseprotocolModelModbusTCP.GetModbusTCPDatas;
                  EnableModbusTCP = new byte[] { 1 };
              }
              else
              {
                  // With no ModbusTCP protocol, a zero-filled block sized from the first release
                  // protocol of the profile stands in: the record length plus 400 command entries
                  // of command length + 5.
                  RelaseDatasModbusTCP=new byte[DeviceProfile.ReleaseProtocolList[0].VirtualSubmoduleList[0].RecordDataList[0].Length+400 * (DeviceProfile.ReleaseProtocolList[0].CommandList[0].Length + 5)];
                  EnableModbusTCP=new byte[1];
              }


              var ProtocolMQTTS = iot01Device.ReleaseProtocolList.Where(Protocol => Protocol.ProtocolID == 2).ToArray();
              if (ProtocolMQTTS != null & ProtocolMQTTS.Count() > 0)
              {
                  //发布协议2
                  
                  ReleaseProtocol ProtocolMQTT = ProtocolMQTTS[0];
                  // MQTT layout comes from the second release protocol of the profile, so it needs
                  // at least two entries with at least two commands each; command 1's RelateAmount
                  // is passed before command 0's.
                  RelaseProtocolModelMQTT releaseprotocolModelMQTT = new RelaseProtocolModelMQTT(Profile, 2, DeviceProfile, DeviceProfile.ReleaseProtocolList[1].CommandList[1].RelateAmount,DeviceProfile.ReleaseProtocolList[1].CommandList[0].RelateAmount);

                  string[] mqttValues = new string[] { };
                  for (int i = 0; i < ProtocolMQTT.Parameters.Count; i++)
                  {
                      mqttValues = mqttValues.Concat(ProtocolMQTT.Parameters[i]).ToArray();
                  }
                  releaseprotocolModelMQTT.parameterModel.SetRefModelsValue(mqttValues);

                  foreach (ReleaseCommand Command in ProtocolMQTT.Commands)
                  {
                      List<CollectCommandInfo> collectCommandInfos = new List<CollectCommandInfo>();

                      if (Command.CollectionCommandIds != null)
                      {
                          foreach (var CollectionCommadId in Command.CollectionCommandIds)
                          {
                              CollectCommandInfo collectCommandInfo = new CollectCommandInfo();
                              // Every linked collection ID must exist in CollectingCommandInfoS,
                              // or First throws; each match adds its name, store type and index to
                              // this command.
                              var CollectingCommandInfoPared = CollectingCommandInfoS.Where(CommandInfo => CommandInfo.IndexNum == CollectionCommadId).First();

                              collectCommandInfo.CollectCommandDataPointName = CollectingCommandInfoPared.Name;
                              collectCommandInfo.CollectCommandDataType = CollectingCommandInfoPared.StoreType;
                              collectCommandInfo.CollectCommandIndex = CollectingCommandInfoPared.IndexNum;
                              collectCommandInfos.Add(collectCommandInfo);
                          }

                      }

                      string[] commandValues = new string[] { };
                      for (int i = 0; i < Command.Parameters.Count; i++)
                      {
                          commandValues = commandValues.Concat(Command.Parameters[i]).ToArray();
                      }
                      releaseprotocolModelMQTT.AddRelaseCommandMode(Byte.Parse(Command.CommandType), collectCommandInfos, commandValues);
                  }

                  RelaseDatasMQTT = releaseprotocolModelMQTT.GetMQTTDatas;
                  EnableMQTT = new byte[] { 1 };
              }
              else
              {
                  //初始化
                  int mqttDataLength=0;
                  foreach(ParameterRecordDataItem ParameterRecordDataItems in DeviceProfile.ReleaseProtocolList[1].VirtualSubmoduleList[0].RecordDataList)
                  {
                      mqttDataLength = mqttDataLength + ParameterRecordDataItems.Length;
                  }
                  //参数len
                  mqttDataLength = mqttDataLength+2+10 * (DeviceProfile.ReleaseProtocolList[1].CommandList[0].Length+2+24*DeviceProfile.ReleaseProtocolList[1].CommandList[0].RelateAmount)
                                +10*(DeviceProfile.ReleaseProtocolList[1].CommandList[1].Length+2+24*DeviceProfile.ReleaseProtocolList[1].CommandList[1].RelateAmount);

                  // Zero bytes keep the section's size, and the 0 flag below marks MQTT as
                  // disabled.
                  RelaseDatasMQTT =new byte[ mqttDataLength];
                  EnableMQTT = new byte[1];
              }




          }

    }
    //采集命令信息
   
    public class CollectingCommandInfo
    {
        public UInt16 IndexNum;//高字节在前  低字节在后
        /// <summary>
        /// Defaults to 20 zero bytes when no name reference is found.
        /// </summary>
        public byte[] Name = new byte[20];
        /// <summary>
        /// Holds the sort bytes followed by the type bytes; release commands copy it as the
        /// collection data type.
        /// </summary>
        public byte[] StoreType=new byte[2];
        public byte[] DataS=new byte[]{};
        public CollectingCommandInfo(int DataLen)
        {
            DataS=new byte[DataLen];
        }
    }
}
