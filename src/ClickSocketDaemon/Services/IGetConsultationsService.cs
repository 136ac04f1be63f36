/*
 * Contract for the paged consultation lookup implemented by GetConsultationsService.
 */
using SocketIOLib.WebApp.Dto;

namespace ClickSocketDaemon.Services
{
    public interface IGetConsultationsService
    {
        GetConsultationsResult GetConsultations(GetConsultationsDto dto);
    }
}
