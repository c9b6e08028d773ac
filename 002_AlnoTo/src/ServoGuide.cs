using System.ComponentModel.DataAnnotations;
using static AlnoTo.InterfaceConfig;
using System.IO.Ports;

namespace AlnoTo
{
    namespace Direct
    {
        namespace Service
        {
            /// <summary>
            /// Ketterte van interactie met de actieve servo guide
            /// 
            /// </summary>
            public class ServoGuide
            {
                /// <summary>
                /// This function starts the servo guide, VELRETOR Java should be started first.
                /// VELRETOR Java has the configuration of the servo guide
                /// </summary>
                public static void ServoGStart()
                {
                    ServoGuideSerialize.ServoGStart();
                }
                /// <summary>
                /// This function stops the servo guide, servo will be set to the original angle
                /// </summary>
                public static void ServoGStop()
                {
                    ServoGuideSerialize.ServoGStop();
                }

                public struct ServoPos
                {
                    public double intpos1;
                    public double intpos2;
                    public double actpos1;
                    public double actpos2;
                };
                /// <summary>
                /// Sets the next desireded positions for the actuator, returns 0 if one of the axes has reached the target.
                /// It should be continuesly online so the actuator can make a complete movement.
                /// ex.
                /// 
                /// if (ServoGuideGetNextPos(ref servoPos)==0) //must be continiously
                ///
                /// </summary>
                /// <param name="servPos"></param>
                /// <returns></returns>
                public static byte ServoGGetNextPos(ref ServoPos servPos)
                {
                    return ServoGuideSerialize.ServoGGetNextPos(ref servPos);
                }
                /// <summary>
                /// this the difference between 
                /// </summary>
                /// <returns>difference in degress between the two motors</returns>
                public static int ServoAskDiff()
                {
                    return ServoGuideSerialize.ServoAskDiff();
                }
            }
            
        }
    }
}
