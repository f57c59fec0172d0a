// Stand-in for the ClockStone audio kit's namespace: CatPlayerCtrl and HaiShiBoFang import it and call nothing of it.
namespace ClockStone { }
