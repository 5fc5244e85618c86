/* Stand-in for LSUHarmonics.dll, the native harmonics simulation of a line supply unit that
   ConfInverter.CalcHarmonics (001) calls as _CalLSUHarmonics@4 with a HarmSimulationValues.
   It fills the spectra of a p-pulse diode bridge from the inputs by the textbook rules: line
   current I(n) = I(1)/n for n = kp +/- 1 with I(1) the load current (secondary side, referred
   to the primary by Un2/Un1), voltage U(n) = sqrt(3) n X I(n) over the network reactance
   X = Un^2/Sk (on the secondary side plus the transformer's zk Un2^2/SNm); the displacement
   angle is half the commutation overlap and Uc the DC voltage 1.35 Un2 less the commutation
   drop. Built to libLSUHarmonics.so; DRAVEVIO.MCSize.Config.dll.config maps the name and the
   entry point (an ELF symbol cannot carry the '@' of the Windows stdcall name). */
#include <math.h>
#include <string.h>

#define NH 50

/* Field for field as HarmSimulationValues in 001 ConfInverter.cs (all 4 bytes, Pack = 4). */
typedef struct {
	float Sk, F, SNm, Pk, zk, Un1, Un2, Udn, UnD, xmk;
	unsigned int Pulse;
	float L;
	unsigned int LkMin;
	float c, Lmc, Lac, lc, Zmc, Uf, Idc;
	float Ich, Inh, Inhwf, Inhacf, Inhf, Inhla, ILoadRated, Ich11pf;
	int pn, N;
	float Pm, zkD, Ver, LSU, Uer, Wer, pdc, Cosfii, Uz, Pz, Cable_factor;
	unsigned int LSUValue;
	float I1harm[NH], I2harm[NH], U1harm[NH], U2harm[NH];
	float IN, IN5, IN2, l, iz1, zdk, Ids, Vds, Udc, E1rms, w1;
	float l1, i1, l2, i2, lz01, lz11, lz12, efic, Uc, x, Un, Rc, Rmc, Uf_UDC;
	unsigned char DllVer[10], Status[50];
	unsigned int Isu;
	float Uf_filter, Alfa;
} HarmSimulationValues;

void CalLSUHarmonics(HarmSimulationValues *h)
{
	const double pi = 3.14159265358979;
	int p = h->pn > 0 ? h->pn : 6, n;
	double u2 = h->Un2 > 0 ? h->Un2 : h->Un1;
	double ratio = h->Un1 > 0 ? u2 / h->Un1 : 1;
	double x1 = h->Sk > 0 ? h->Un1 * h->Un1 / h->Sk : 0;
	double x2 = (h->Sk > 0 ? u2 * u2 / h->Sk : 0) + (h->SNm > 0 ? h->zk * u2 * u2 / h->SNm : 0);
	double id = h->Idc * pi / sqrt(6);	/* DC current whose line current fundamental is Idc */
	double k = 1 - sqrt(2) * x2 * id / u2;

	for (n = 1; n < NH; n++) {
		h->I1harm[n] = h->I2harm[n] = h->U1harm[n] = h->U2harm[n] = 0;
		if (n == 1 || n % p == 1 || n % p == p - 1) {
			h->I2harm[n] = h->Idc / n;
			h->I1harm[n] = h->I2harm[n] * ratio;
			h->U1harm[n] = sqrt(3) * n * x1 * h->I1harm[n];
			h->U2harm[n] = sqrt(3) * n * x2 * h->I2harm[n];
		}
	}
	h->U1harm[1] = h->Un1;
	h->U2harm[1] = u2;
	h->Cosfii = acos(k < -1 ? -1 : k) / 2 * 180 / pi;
	h->Uc = 1.35 * u2 - 3 / pi * x2 * id;
	strcpy((char *)h->DllVer, "stand-in");
	strcpy((char *)h->Status, "OK");
}
