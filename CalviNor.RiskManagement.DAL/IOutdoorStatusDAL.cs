using System;
using System.Collections.Generic;

using PT.FrameworkIntegration.DAL;
using CalviNor.RiskManagement.Domain;

namespace CalviNor.RiskManagement.DAL
{
    /// <summary>
    /// Summary description for IOutdoorStatusDAL
    /// </summary>
    public interface IOutdoorStatusDAL : IDALBase<OutdoorStatus>
    {
        /// <summary>
        /// Retorna a informação da sirene selecionada
        /// </summary>
        /// <param name="outdoor">Sirene a pesquisar</param>
        /// <returns>Informação da sirene</returns>
        IList<OutdoorStatus> GetOutdoorStatus(Outdoor outdoor);

        /// <summary>
        /// Retorna todos os status enviados para uma determinada sirene, desde o primeiro até ao último
        /// </summary>
        /// <param name="Od">a sirene a pesquisar</param>
        /// <returns></returns>
        IList<OutdoorStatus> GetOutdoorHistory(Outdoor Od);

        /// <summary>
        /// Retorna todos os OutdoorStatus de uma determinada sirene
        /// </summary>
        /// <param name="outdoorname">O nome da sirene</param>
        /// <param name="date">A data (o dia)</param>
        /// <returns></returns>
        IList<OutdoorStatus> GetOutdoorStatusByDay(Outdoor outdoorname, DateTime date);

        /// <summary>
        /// Retorna todos os OutdoorStatus de uma determinada sirene entre as datas estabelecidas
        /// </summary>
        /// <param name="outdoorname">O nome da sirene</param>
        /// <param name="StartDate">A data início</param>
        /// <param name="EndDate">A data fim</param>
        /// <returns></returns>
        IList<OutdoorStatus> GetOutdoorStatusBetweenDates(Outdoor outdoorname, DateTime StartDate, DateTime EndDate);

        /// <summary>
        /// Retorna as configurações de todas as sirenes que enviaram status para o WS, onde o nível de bateria
        /// seja inferior ou igual ao nivel recebido por parâmetro
        /// </summary>
        /// <param name="batLevel">Nivel da bateria máximo pretendido</param>
        /// <param name="dt">Data</param>
        /// <returns></returns>
        IList<OutdoorStatus> GetLowBatteryOutdoors(double batLevel, DateTime dt);

        /// <summary>
        /// Retorna todas as sirenes cuja a porta esteja aberta, e que tenham enviado um status para o WS
        /// </summary>
        /// <param name="dt">Data</param>
        /// <returns></returns>
        IList<OutdoorStatus> GetOutdoorsWithDoorOpen(DateTime dt);

        /// <summary>
        /// Retorna todas as sirenes cuja a porta esteja aberta, e que tenham enviado um status para o WS entre as datas estabelecidas
        /// </summary>
        /// <param name="StartDate">Data Inicio</param>
        /// <param name="EndDate">Data Fim</param>
        /// <returns></returns>
        IList<OutdoorStatus> GetOutdoorsWithDoorOpenBetweenDates(DateTime StartDate, DateTime EndDate);
    }
}
