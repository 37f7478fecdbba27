// the boss B01's stomp check: Stompable2's check from above; its side rays hit nothing while PlayerMask1 is unset
public class StompableB01 : Stompable2
{
}
