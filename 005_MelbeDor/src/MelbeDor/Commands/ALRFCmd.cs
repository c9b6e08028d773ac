//
// ALRFコマンド
//
namespace MelbeDor.Commands
{
	/// <summary>
	/// ALRFコマンド。相対インデックス付きネストに展開
	/// </summary>
    ///<seealso cref="MelbeDor.PlcInterpreter.PlcGenerator.Generate_ALRF"/>
	public class AlrfCmd : MsgBase4ArgCmd
	{
		#region constraction


		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="iTail"></param>
		/// <param name="addr"></param>
		/// <param name="arg1"></param>
		/// <param name="arg2"></param>
		/// <param name="arg3"></param>
		/// <param name="nrLine"></param>
		public AlrfCmd(bool iTail,PlcInterpreter.PlcArg addr,PlcInterpreter.PlcArg arg1,PlcInterpreter.PlcArg arg2,
							PlcInterpreter.PlcArg arg3,int nrLine)
			:base(iTail,addr,arg1,arg2,arg3,nrLine)
		{
			fDeltaSp = 0;
		}

		/// <summary>
		/// 中間コードを生成
		/// </summary>
		/// <param name="ca"></param>
		public override void InterpreterCode(CommandArg ca)
		{
			CreateCode(ca,MelbeDor.Commands.PlcCommand.ALRF);
		}

		/// <summary>
		/// ニーモニック
		/// </summary>
		public override string MnemonicCommandName{get{return "ALRF";}}

		#endregion
	}
}
