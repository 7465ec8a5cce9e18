/*
 * Singleton factory that wraps construction of each concrete drawing strategy in exception
 * handling, so a caller always receives an ITunnelDrawStrategy. If a constructor throws an
 * IStructureExceptionWrapper, an ExceptionForm dialog is shown modally before a CNullDrawStrategy
 * is returned. Any other exception yields a CNullDrawStrategy without a dialog.
 */
using PriveLiaClassLibrary.Controls;
using PriveLiaClassLibrary.Forms;
using structure;
using System;

namespace PriveLiaClassLibrary.Source
{
    public class CDrawStrategyFactory
    {
        /// <summary>
        /// Created once when the type is initialized; the private constructor makes Instance the
        /// only way to reach the factory.
        /// </summary>
        private static readonly CDrawStrategyFactory _Instance = new CDrawStrategyFactory();

        private CDrawStrategyFactory()
        {
        }

        public static CDrawStrategyFactory Instance
        {
            get
            {
                return _Instance;
            }
        }


        /// <summary>
        /// Returns a nulldrawingstrategy, if the refLine is out of range, we can draw outline before we point the refline
        /// </summary>
        /// <param name="tunnelCrossSection"></param>
        /// <param name="refline"></param>
        /// <returns></returns>

        public ITunnelDrawStrategy CreateInnerTunnelProfileStrategy(TunnelCrossSection tunnelCrossSection, RefLine refline, double FromChainage, int zoom, ref int eCode)
        {
            try
            {
                // An out-of-range chainage does not throw here: the constructor only skips
                // building, so a CDrawInnerTunnelProfileStrategy is still returned.
                return new CDrawInnerTunnelProfileStrategy(tunnelCrossSection, refline, FromChainage, zoom, ref eCode);
            }
            catch (IStructureExceptionWrapper mse)
            {
                ExceptionForm errorProtocol = new ExceptionForm();
                errorProtocol.SetException(mse);
                errorProtocol.ShowDialog();
                return new CNullDrawStrategy();
            }
            catch (System.Exception)
            {
                return new CNullDrawStrategy();
            }
        }

        public ITunnelDrawStrategy CreateDrawDesignedBaseSelectionPointsStrategy(TunnelCrossSection tunnelCrossSection, BaseDesignedBase designedBase, double FromChainage, int zoom)
        {
            try
            {
                return new CDrawDesignedBaseSelectionPointsStrategy(tunnelCrossSection, designedBase, FromChainage, zoom);
            }
            catch (IStructureExceptionWrapper mse)
            {
                mse.What();
                ExceptionForm errorProtocol = new ExceptionForm();
                errorProtocol.ShowDialog();

                return new CNullDrawStrategy();
            }
            catch
            {
                return new CNullDrawStrategy();
            }
        }

        public ITunnelDrawStrategy CreateDrawPavementStrategy(TunnelCrossSection tunnelCrossSection, BasePavement pavement, double FromChainage, int zoom)
        {
            try
            {
                // If the control holds no RefLine, the exception raised in the constructor falls
                // to the bare catch and yields a null strategy without a dialog.
                return new CDrawPavementStrategy(tunnelCrossSection, pavement, FromChainage, zoom);
            }
            catch (IStructureExceptionWrapper mse)
            {
                ExceptionForm errorProtocol = new ExceptionForm();
                errorProtocol.SetException(mse);
                errorProtocol.ShowDialog();

                return new CNullDrawStrategy();
            }
            catch
            {
                return new CNullDrawStrategy();
            }
        }

        /// <summary>
        /// Returns a new instance on each call; that strategy only paints the picture box
        /// background white.
        /// </summary>
        public ITunnelDrawStrategy CreateNullDrawStrategy()
        {
            return new CNullDrawStrategy();
        }
    }
}
