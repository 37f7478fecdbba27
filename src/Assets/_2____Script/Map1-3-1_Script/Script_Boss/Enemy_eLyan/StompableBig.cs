// the stomp check of B01's fire body: Stompable2's check from above; its side rays hit nothing while PlayerMask1 is unset
public class StompableBig : Stompable2
{
}
